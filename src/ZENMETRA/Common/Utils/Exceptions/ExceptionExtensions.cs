/*
 * Exposes NTraceUtils' message-with-stack-trace text as an extension method on Exception.
 */
using System;
using ZENMETRA.Common.Utils.Diagnostics.Tracing;

namespace ZENMETRA.Common.Utils.Exceptions
{
    public static class ExceptionExtensions
    {
        public static string GetExceptionMessageWithStackTrace(this Exception e) => NTraceUtils.GetExceptionMessageWithStackTrace(e);
    }
}
