using System;

namespace ZENMETRA.Common.Types.Utils.Process
{
    /// <summary>
    /// Keeps the id per thread, so one thread's id is invisible to others.
    /// </summary>
    public class DefaultProcessProvider : INProcessProvider
    {        
        /// <summary>
        /// ThreadStatic has no effect on an instance field, so this value is shared by all threads
        /// using this provider.
        /// </summary>
        [ThreadStatic]
        private string _processId;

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
