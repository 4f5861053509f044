/*
 * Runs a producer-consumer queue. AddData places each data item, with an optional token and
 * continuation, on a blocking queue, and Start launches worker tasks that take items off it and
 * pass each to the subclass's ItemActionExecute. Each item carries a TaskCompletionSource that the
 * worker completes with success, an error or cancellation, and any continuation runs from that
 * task. A global cancellation source and each item's own token abort the worker thread running the
 * item. Start and Stop share one lock and the started flag; Stop completes the queue and hands the
 * workers to a cancellation helper.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Utils.Diagnostics.Tracing;
using ZENMETRA.Common.Utils.Extensions;

namespace ZENMETRA.Common.Types.Patterns
{
    /// <summary>
    /// CI is the queued envelope type, built here with new() and filled by QueueData; CD is the
    /// subclass's payload.
    /// </summary>
    public abstract class NConsumer<CI, CD> : IDisposable where CI : NConsumerItem<CD>, new()
    {
        #region Attributes

        #region private property declarations             
        /// <summary>
        /// Worker tasks from the current start; Stop passes a snapshot of them to the cancellation
        /// helper.
        /// </summary>
        private ConcurrentBag<Task> workerList;

        private TaskFactory Factory;
        #endregion



        #region protected field declarations

        protected abstract int NumberOfWorkers();

        /// <summary>
        /// Does the real work for one item on a worker thread; it may be aborted when the global or
        /// the item token is cancelled.
        /// </summary>
        protected abstract void ItemActionExecute(CD data);

        protected abstract void BeforeStart();

        protected abstract void AfterStart();
        #endregion

        #region protected lazy arguments

        protected abstract Lazy<string> SuccessfullyClosedTasksMsg();

        protected abstract Lazy<string> UnknownExOccuredClosingTasksMsg();
        #endregion

        #endregion

        #region public field declarations
        /// <summary>
        /// Start replaces this with a fresh collection each time; Stop marks it complete for
        /// adding, and Dispose sets it to null.
        /// </summary>
        private BlockingCollection<CI> queue = new BlockingCollection<CI>();

        protected CancellationTokenSource GlobalCancellation { get; private set; }

        protected CancellationToken CancelToken { get; set; }

        /// <summary>
        /// Guards started and the Start and Stop sequences, so two callers cannot both start or
        /// both stop.
        /// </summary>
        protected object startStopLocker { get; private set; }
        #endregion

        protected bool started { get; private set; }

        public NConsumer()
        {
            startStopLocker = new object();
            started = false;
        }

        private void AddWorker()
        {
            var nw = NumberOfWorkers();
            if (nw <= 0) nw = 1;//"exceeded the maximum degree of parallelism. required at least 1 parallel Task" 

            // With nw of 4 this starts four tasks, each running ConsumeQueue until the queue is
            // completed; a value of 0 or -3 was raised to one task above.
            for (int i = 0; i < nw; i++)
            {

                workerList.Add(Factory.StartNew(ConsumeQueue, CancelToken));
            }

        }

        private bool IsCancelRequested(CI consumeItem)
        {
            if (!GlobalCancellation.IsCancellationRequested)
            {
                if (consumeItem.CancelToken.Assigned())
                    return consumeItem.CancelToken.Value.IsCancellationRequested;

                return false;
            }

            return true;
        }

        private void ConsumeQueue()
        {
            // Blocks until an item arrives and ends only after Stop calls CompleteAdding and the
            // queue is empty; each item is taken by exactly one worker.
            foreach (CI consumeItem in queue.GetConsumingEnumerable())
            {
                // Once the global source is cancelled, items still drained from the queue are
                // marked cancelled without running.
                if (!GlobalCancellation.IsCancellationRequested)
                {
                    try
                    {
                        // Runs the private ItemAction below, which QueueData stored in the item; a
                        // normal return completes the task with a null result, even when
                        // CanEnterItemAction skipped the work.
                        consumeItem.ItemAction(consumeItem.Data, consumeItem.CancelToken);
                        consumeItem.CompletionSource.SetResult(null);
                    }
                    catch (Exception err)
                    {
                        // A thread abort from a cancellation marks the item cancelled, and the
                        // abort is reset so the worker goes on with the queue; any other error
                        // fails the item's task, so that its continuation sees the error.
                        if (err.ActualExceptionIs<ThreadAbortException>())
                        {
                            consumeItem.CompletionSource.SetCanceled();
                            Thread.ResetAbort();
                        }
                        else
                            consumeItem.CompletionSource.SetException(err);
                    }
                }
                else consumeItem.CompletionSource.SetCanceled();
            }
        }

        private void ItemAction(CD data, CancellationToken? itemCToken)
        {

            if (!CanEnterItemAction(data))
                return;


            // Registers an abort of this worker thread on the global token for the length of this
            // item only; the using removes it afterwards, so a later cancel cannot abort the
            // thread while it serves another item.
            using (CancelToken.Register(Thread.CurrentThread.Abort))
            {
                CancellationTokenRegistration? itemRegistration = null;

                try
                {
                    // The item's own token also aborts this thread, but only while this item runs,
                    // since finally disposes that registration.
                    if (itemCToken.Assigned())//cancelling from QueueData
                        itemRegistration = itemCToken.Value.Register(Thread.CurrentThread.Abort);

                    ItemActionExecute(data);
                }
                catch (Exception ex)
                {
                    // The error goes on to ConsumeQueue, which fails the item's task, and an abort at
                    // once, which marks the item cancelled; Mono would raise it again only later.
                    if (!ex.ActualExceptionIs<ThreadAbortException>())
                        NTrace.Instance().Error(ex, false);
                    throw;
                }
                finally
                {
                    if (itemRegistration.Assigned())
                    {
                        itemRegistration.Value.Dispose();
                        itemRegistration = null;
                    }
                }
            }
        }

        protected virtual void BeforeStoppingQueue() { }

        protected virtual void AfterStopQueuing() { }

        /// <summary>
        /// Lets a subclass skip an item; returning false still completes the item's task
        /// successfully, not as cancelled.
        /// </summary>
        protected virtual bool CanEnterItemAction(CD data)
        {
            return true;
        }

        /// <summary>
        /// Scheduler the worker tasks are started on, read once per Start.
        /// </summary>
        protected virtual TaskScheduler GetTaskScheduler() { return TaskScheduler.Default; }

        protected void QueueData(CD newData,
          CancellationToken? itemCToken = null,
          Action<Task<object>> continuationAction = null)
        {

            // Each item gets its own completion source, and its task is how a caller observes the
            // outcome.
            var tcs = new TaskCompletionSource<object>();
            // BlockingCollection.Add throws InvalidOperationException once Stop has called
            // CompleteAdding.
            queue.Add(new CI
            {
                CancelToken = itemCToken,
                CompletionSource = tcs,
                ItemAction = ItemAction,
                Data = newData
            });

            // ContinueWith is given no options, so the continuation receives the finished task
            // whether it succeeded, failed or was cancelled.
            if (continuationAction.Assigned())
                tcs.Task.ContinueWith(ca => continuationAction(ca));
        }

        protected List<CI> GetAllRemainingItems()
        {
            // Takes every item still in the queue; the enumeration ends only when adding has been
            // completed, so a call made before Stop blocks waiting for more items.
            var l = new List<CI>();
            if (queue.Assigned())
                foreach (CI consumeItem in queue.GetConsumingEnumerable())
                    l.Add(consumeItem);

            return l;
        }

        public virtual bool IsStarted()
        {
            lock (startStopLocker)
                return started;

        }

        public void Start()
        {
            // Checks the flag, then takes the lock and checks again, so a second concurrent caller
            // finds started already true and does nothing.
            if (!IsStarted())
            {
                lock (startStopLocker)
                {
                    if (!started)
                    {
                        // BeforeStart runs before any worker exists and AfterStart after the
                        // workers are launched; started is set only after AfterStart returns.
                        BeforeStart();

                        // A new queue, cancellation source, worker set and factory are built each
                        // time, so a stopped consumer can be started again.
                        queue = new BlockingCollection<CI>();
                        GlobalCancellation = new CancellationTokenSource();
                        CancelToken = GlobalCancellation.Token;
                        workerList = new ConcurrentBag<Task>();
                        Factory = new TaskFactory(GetTaskScheduler());
                        AddWorker();//parallelism

                        AfterStart();
                        started = true;
                    }
                }
            }
        }

        /// <summary>
        /// IsStarted is required
        /// </summary>
        public void Stop(bool fromDestructor)
        {
            if (IsStarted())
            {
                lock (startStopLocker)
                {
                    if (started)
                    {
                        BeforeStoppingQueue();

                        NTrace.Instance().Info(Translator.Translate(ResourceEnum.StoppingCollections), false);

                        // Stops new additions; workers finish what is already queued, and their
                        // consuming loops then end.
                        queue.CompleteAdding();
                        NTrace.Instance().Info(Translator.Translate(ResourceEnum.CollectionsStopped), false);

                        // Hands a snapshot of the workers, the cancellation source and the token
                        // to the HandleTaskCancellation extension; the two handlers given to it
                        // only write trace entries.
                        workerList.ToArray().HandleTaskCancellation(GlobalCancellation, CancelToken,
                              successfulExecutionHandler: () =>
                              {
                                  NTrace.Instance().Info(SuccessfullyClosedTasksMsg(), false);
                              },
                              exceptionHandling: (Exception ex) =>
                              {
                                  NTrace.Instance().Error(UnknownExOccuredClosingTasksMsg(), null, false);
                              });

                        AfterStopQueuing();
                        // Reset under the lock after the workers have been handled, so a later
                        // Start builds fresh state.
                        started = false;
                    }
                }
            }
        }


        /// <summary>
        /// Adding new data
        /// </summary>
        public virtual void AddData(CD newData,
            CancellationToken? itemCToken = null,
            Action<Task<object>> continuationAction = null)
        {
            QueueData(newData, itemCToken, continuationAction);
        }

        protected virtual void Internal_Dispose(bool fromDestructor)
        {
            // Stops first, so the workers are handled while the queue and cancellation source
            // still exist, then drops the references.
            this.Stop(fromDestructor);
            this.queue = null;
            this.GlobalCancellation = null;
            this.workerList = null;
            this.Factory = null;
        }

        public void Dispose()
        {
            Internal_Dispose(false);
            // Internal_Dispose has already run, so the finalizer is no longer needed.
            GC.SuppressFinalize(this);
        }

        ~NConsumer()
        {
            // Runs only when Dispose was not called, and goes through the same Stop path with
            // fromDestructor set.
            Internal_Dispose(true);
        }
    }
}
