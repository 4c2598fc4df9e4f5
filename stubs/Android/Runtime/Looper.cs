// Stands in for Android's main looper: one UI thread with a SynchronizationContext that counts outstanding async-void operations.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.Runtime
{
    internal static class Looper
    {
        private static readonly object gate = new object();
        private static readonly Queue<Action> queue = new Queue<Action>();
        private static Thread thread;
        private static bool running;
        private static UiContext context = new UiContext();
        private static long version;

        internal static int PendingOperations => Volatile.Read(ref context.Pending);

        internal static bool IsUiThread => Thread.CurrentThread == thread;

        // The message the UI thread is handling: each handler run has its own number.
        internal static long Message => version;

        internal static void Start()
        {
            lock (gate)
            {
                if (thread != null)
                {
                    return;
                }
                thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                thread.Start();
            }
        }

        private static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            while (true)
            {
                Action action;
                lock (gate)
                {
                    while (queue.Count == 0)
                    {
                        Monitor.Wait(gate);
                    }
                    action = queue.Dequeue();
                    running = true;
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    AppHost.Crash(e);
                }
                finally
                {
                    lock (gate)
                    {
                        running = false;
                        version++;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        internal static void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        internal static void RunOnUiThread(Action action)
        {
            if (IsUiThread)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        internal static T Invoke<T>(Func<T> func)
        {
            if (IsUiThread)
            {
                return func();
            }
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        result = func();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                throw error;
            }
            return result;
        }

        internal static void Invoke(Action action)
        {
            Invoke(() =>
            {
                action();
                return true;
            });
        }

        // A new boot counts only its own async-void operations: those of the app before it may never end.
        internal static void NewContext()
        {
            Invoke(() =>
            {
                context = new UiContext();
                SynchronizationContext.SetSynchronizationContext(context);
            });
        }

        internal static bool Quiet(out long at)
        {
            lock (gate)
            {
                at = version;
                return queue.Count == 0 && !running;
            }
        }

        private class UiContext : SynchronizationContext
        {
            internal int Pending;

            /// <summary>
            /// Unlike the base SynchronizationContext, which posts to the thread pool and sends on
            /// the caller's thread, Post and Send here both run on the loop thread; Send waits for
            /// the result, or runs inline when already there.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                Looper.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                Invoke(() => d(state));
            }

            /// <summary>
            /// The base class does nothing here; this counts async-void operations still running,
            /// read by PendingOperations.
            /// </summary>
            public override void OperationStarted()
            {
                Interlocked.Increment(ref Pending);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref Pending);
            }

            /// <summary>
            /// The base class returns a new context; returning this makes every copy share one
            /// Pending count.
            /// </summary>
            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
