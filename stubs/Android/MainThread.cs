// Stand-in of the Android main thread and its message queue: what Forms posts to the main thread,
// the timers it starts and the continuations of the app's awaits run here, one at a time, on the
// thread that runs the queue.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public class MainThread : SynchronizationContext
    {
        public static new MainThread Current { get; } = new MainThread();

        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<(DateTime due, TimeSpan interval, Func<bool> callback)> timers = new List<(DateTime, TimeSpan, Func<bool>)>();
        readonly AutoResetEvent signal = new AutoResetEvent(false);
        int operations;

        public bool IsRunning => SynchronizationContext.Current == this;

        public override void Post(SendOrPostCallback callback, object state)
        {
            lock (queue)
                queue.Enqueue(() => callback(state));
            signal.Set();
        }

        public override void Send(SendOrPostCallback callback, object state) => callback(state);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// An async void handler of the app counts as running from its start to its end, awaits
        /// included.
        /// </summary>
        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            signal.Set();
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (queue)
                timers.Add((DateTime.UtcNow + interval, interval, callback));
            signal.Set();
        }

        /// <summary>
        /// Runs the action on the main thread, then the queue and the due timers until the app's
        /// handlers are done (and until done says so, when given).
        /// </summary>
        public void Run(Action action, Func<bool> done = null)
        {
            var previous = SynchronizationContext.Current;
            SetSynchronizationContext(this);
            try
            {
                action();
                var deadline = DateTime.UtcNow.AddSeconds(60);
                while (DateTime.UtcNow < deadline)
                {
                    Action next = null;
                    lock (queue)
                    {
                        if (queue.Count > 0)
                        {
                            next = queue.Dequeue();
                        }
                        else
                        {
                            var index = timers.FindIndex(t => t.due <= DateTime.UtcNow);
                            if (index >= 0)
                            {
                                var timer = timers[index];
                                timers.RemoveAt(index);
                                next = () => { if (timer.callback()) StartTimer(timer.interval, timer.callback); };
                            }
                        }
                    }
                    if (next != null)
                    {
                        next();
                        continue;
                    }
                    if (operations <= 0 && (done == null || done()))
                        return;
                    signal.WaitOne(10);
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
