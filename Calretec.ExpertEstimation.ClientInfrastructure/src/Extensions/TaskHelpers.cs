using System;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.ClientInfrastructure.ErrorReporting;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    /// <summary>
    /// Thread-pool helpers that send failures to the application error dialog instead of leaving
    /// them unobserved.
    /// </summary>
    public static class TaskHelpers
    {
        /// <summary>
        /// Execute a delayed Task
        /// </summary>
        /// <param name="action">Action of the task</param>
        /// <param name="dontRunIfPending">You can provide a Task in order to not run the delayed if that task is still pending</param>
        /// <param name="delay">The delay to Task in milliseconds</param>
        /// <returns>A Task of the delayed action.</returns>
        /// <example>
        /// var task1 = TaskHelpers.DelayedTask(() => Console.WriteLine("DelayedTask 1"));
        /// var task2 = TaskHelpers.DelayedTask(() => Console.WriteLine("DelayedTask 2"), task1, 500);
        /// </example>
        public static Task DelayedTask(Action action, Task dontRunIfPending = null, int delay = 100)
        {
            // A task from an earlier DelayedTask call sits in WaitingForActivation during its
            // delay. Passing it here therefore collapses repeated calls into one. A task that is
            // running or finished never blocks.
            if (dontRunIfPending != null)
            {
                if (dontRunIfPending.Status == TaskStatus.Created || dontRunIfPending.Status == TaskStatus.WaitingForActivation || dontRunIfPending.Status == TaskStatus.WaitingToRun)
                { return dontRunIfPending; }
            }

            // The result wraps RunAndCatchExceptions' task. It completes once that inner task is
            // started, not when action finishes.
            return Task.Delay(delay).ContinueWith((t) =>
            {
                return RunAndCatchExceptions(action);
            });
        }

        /// <summary>
        /// Runs a Task with an action and catch the errors, if errors occurrs
        /// they are reported and actionExceptionAction is invoked, otherwise continueWith is invoked
        /// </summary>
        /// <param name="action">The action to invoke</param>
        /// <returns>Returns a Task that completes after the action is invoked</returns>
        /// <example>
        /// TaskHelpers.RunAndCatchExceptions(() =>
        /// {
        ///     Console.WriteLine("action 1");
        ///     throw new Exception("Test error message");
        /// }, () =>
        /// {
        ///     Console.WriteLine("action 2 will run only if the first task was succeeded");
        /// });
        /// </example>
        public static Task RunAndCatchExceptions(Action action, Action continueWith = null, Action actionExceptionAction = null)
        {
            return Task.Run(action).ContinueWith(t =>
            {
                // Cancelled: neither callback runs and nothing is reported.
                if (t.IsCanceled)
                {
                    return;
                }

                if (t.IsFaulted || t.Exception != null)
                {
                    if(t.IsFaulted)
                    {
                        Log.Error("A task was faulted and did not complete correctly.");
                    }            

                    // Handle marks each inner exception as observed and shows each in a dialog.
                    t.Exception?.Handle(ex =>
                    {
                        ApplicationErrorHandler.HandleErrorWithDialog(ex);
                        return true;
                    });

                    // Runs after the dialogs. An exception from it faults the returned task
                    // instead of reaching the error dialog.
                    actionExceptionAction?.Invoke();

                    return;
                }

                if (continueWith == null)
                {
                    return;
                }

                // continueWith runs only after success. Its own exception goes to the same dialog
                // rather than faulting the returned task.
                try
                {
                    continueWith();
                }
                catch (Exception ex)
                {
                    ApplicationErrorHandler.HandleErrorWithDialog(ex);
                }
            });
        }
    }
}
