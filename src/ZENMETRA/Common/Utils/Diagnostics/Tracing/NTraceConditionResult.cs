/*
 * Pairs the boolean result of a trace condition with an optional trace level, which stays null
 * when the constructor is given none; both are fixed at construction.
 */
using System;
using ZENMETRA.Common.Types.Trace;

namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
    [Serializable]
    public class NTraceConditionResult
    {
        public NTraceConditionResult(bool result, NTraceLevel? verbosity = null)
        {
            this.Result = result;
            this.TraceLevel = verbosity;
        }

        public bool Result { get; private set; }

        public NTraceLevel? TraceLevel { get; private set; }
    }
}
