using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace BaseLibrary.Common
{
    /// <summary>
    /// Runs its tasks on its own STA threads, where WPF objects can be made.
    /// Dispose lets the queued tasks finish and then ends the threads, so a task started before
    /// the end of a using block has run when the block is left.
    /// </summary>
    public sealed class StaTaskSchedulerEx : TaskScheduler, IDisposable
    {
        private readonly BlockingCollection<Task> tasks = new BlockingCollection<Task>();
        private readonly List<Thread> threads;

        public StaTaskSchedulerEx(int numberOfThreads)
        {
            this.threads = Enumerable.Range(0, numberOfThreads).Select(i =>
            {
                var thread = new Thread(this.Run);
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                return thread;
            }).ToList();
            this.threads.ForEach(t => t.Start());
        }

        public override int MaximumConcurrencyLevel
        {
            get { return this.threads.Count; }
        }

        private void Run()
        {
            foreach (var task in this.tasks.GetConsumingEnumerable())
            {
                this.TryExecuteTask(task);
            }
            // WPF objects made by the tasks belong to this thread's dispatcher; shutting it down
            // lets them go with the thread.
            var dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            if (dispatcher != null)
            {
                dispatcher.InvokeShutdown();
            }
        }

        protected override void QueueTask(Task task)
        {
            this.tasks.Add(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return this.tasks.ToArray();
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Only this scheduler's own threads run a task inline.
            return this.threads.Contains(Thread.CurrentThread) && this.TryExecuteTask(task);
        }

        public void Dispose()
        {
            this.tasks.CompleteAdding();
            foreach (var thread in this.threads)
            {
                thread.Join();
            }
            this.tasks.Dispose();
        }
    }
}
