using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMETRA.Common.Utils.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// True when the exception, or one it wraps, is a T.
        /// </summary>
        public static bool ActualExceptionIs<T>(this Exception exception) where T : Exception
        {
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if (ex is T) return true;
                if (ex is AggregateException agg && agg.InnerExceptions.Any(e => e.ActualExceptionIs<T>())) return true;
            }
            return false;
        }

        /// <summary>
        /// Cancels the tasks through the source and waits for them. Tasks that end by cancellation
        /// or by a thread abort count as a success; any other fault goes to exceptionHandling.
        /// </summary>
        public static void HandleTaskCancellation(this Task[] tasks, CancellationTokenSource cancellationSource, CancellationToken token,
            Action successfulExecutionHandler = null, Action<Exception> exceptionHandling = null)
        {
            try
            {
                if (!token.IsCancellationRequested)
                    cancellationSource.Cancel();
                Task.WaitAll(tasks);
            }
            catch (AggregateException ex) when (ex.Flatten().InnerExceptions.All(e => e is OperationCanceledException || e.ActualExceptionIs<ThreadAbortException>()))
            {
            }
            catch (Exception ex)
            {
                exceptionHandling?.Invoke(ex);
                return;
            }
            successfulExecutionHandler?.Invoke();
        }
    }
}
