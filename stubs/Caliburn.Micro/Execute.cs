// Stands in for Caliburn.Micro's Execute: runs work on the UI thread. Until a UI dispatcher is set
// (the bootstrapper sets the WPF one) work runs on the calling thread.
using System;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    /// <summary>
    /// What Execute needs of a UI thread; the WPF dispatcher is one (see DispatcherUiThread).
    /// </summary>
    internal interface IUiThread
    {
        bool CheckAccess();

        void Invoke(Action action);

        void BeginInvoke(Action action);
    }

    public static class Execute
    {
        private static IUiThread _uiThread;

        /// <summary>
        /// Sets the UI thread that work is sent to; null runs work on the calling thread.
        /// </summary>
        internal static void SetUiThread(IUiThread uiThread)
        {
            _uiThread = uiThread;
        }

        /// <summary>
        /// Runs the action on the UI thread and returns when it has run.
        /// </summary>
        public static void OnUIThread(Action action)
        {
            var uiThread = _uiThread;
            if (uiThread == null || uiThread.CheckAccess())
            {
                action();
                return;
            }

            uiThread.Invoke(action);
        }

        /// <summary>
        /// Queues the action on the UI thread and returns at once (runs it at once without a UI thread).
        /// </summary>
        public static void BeginOnUIThread(Action action)
        {
            var uiThread = _uiThread;
            if (uiThread == null)
            {
                action();
                return;
            }

            uiThread.BeginInvoke(action);
        }

        /// <summary>
        /// Starts the asynchronous work on the UI thread; the task ends when that work ends.
        /// </summary>
        public static Task OnUIThreadAsync(Func<Task> work)
        {
            var uiThread = _uiThread;
            if (uiThread == null || uiThread.CheckAccess())
            {
                try
                {
                    return work() ?? Task.FromResult(true);
                }
                catch (Exception ex)
                {
                    return FromException(ex);
                }
            }

            var completion = new TaskCompletionSource<bool>();
            uiThread.BeginInvoke(() =>
            {
                Task started;
                try
                {
                    started = work() ?? Task.FromResult(true);
                }
                catch (Exception ex)
                {
                    completion.SetException(ex);
                    return;
                }

                started.ContinueWith(t =>
                {
                    if (t.IsFaulted) completion.SetException(t.Exception.InnerExceptions);
                    else if (t.IsCanceled) completion.SetCanceled();
                    else completion.SetResult(true);
                }, TaskContinuationOptions.ExecuteSynchronously);
            });
            return completion.Task;
        }

        private static Task FromException(Exception ex)
        {
            var failed = new TaskCompletionSource<bool>();
            failed.SetException(ex);
            return failed.Task;
        }
    }
}
