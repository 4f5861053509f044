/*
 * Carries one queued unit of work for NConsumer: the data, an optional cancellation token, the
 * action to run and the completion source that reports the outcome. The setters are internal, so
 * QueueData fills them in.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMETRA.Common.Types.Patterns
{
    public class NConsumerItem<CD>
    {
        public NConsumerItem() { }

        public CancellationToken? CancelToken { get; internal set; }
        public Action<CD, CancellationToken?> ItemAction{ get; internal set; }

        public TaskCompletionSource<object> CompletionSource { get; internal set; }
        public CD Data { get; internal set; }
    }
}
