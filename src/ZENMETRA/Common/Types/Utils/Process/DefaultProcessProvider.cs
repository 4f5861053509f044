/*
 * Keeps a process id per thread: set, read and cleared through a thread-static field, so each
 * thread sees only its own value and a new thread starts with null.
 */
using System;

namespace ZENMETRA.Common.Types.Utils.Process
{
    public class DefaultProcessProvider : INProcessProvider
    {        
        [ThreadStatic]
        private static string _processId;

        public void SetProcessId(string applicationId)
        {
            _processId = applicationId;
        }

        public string GetProcessId()
        {
            return _processId;
        }

        public void ClearProcessId()
        {
            _processId = null;
        }
    }
}
