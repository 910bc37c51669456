// Stands in for Caliburn.Micro's coroutines: IResult (a step that reports Completed), ResultCompletionEventArgs,
// CoroutineExecutionContext and Coroutine.BeginExecute, which runs the steps of an IEnumerator<IResult> one after
// another (each built up by the bootstrapper's BuildUp first), stops at the first step that fails or is cancelled,
// and then calls back with the outcome.
using System;
using System.Collections.Generic;

namespace Caliburn.Micro
{
    public class ResultCompletionEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public bool WasCancelled { get; set; }
    }

    public class CoroutineExecutionContext : EventArgs
    {
        /// <summary>What started the coroutine (e.g. a UI element).</summary>
        public object Source { get; set; }

        /// <summary>The view of the target, when it has one.</summary>
        public object View { get; set; }

        /// <summary>The instance the coroutine belongs to (usually a view model).</summary>
        public object Target { get; set; }
    }

    public interface IResult
    {
        void Execute(CoroutineExecutionContext context);

        event EventHandler<ResultCompletionEventArgs> Completed;
    }

    public static class Coroutine
    {
        public static void BeginExecute(IEnumerator<IResult> coroutine, CoroutineExecutionContext context = null,
            EventHandler<ResultCompletionEventArgs> callback = null)
        {
            if (coroutine == null) throw new ArgumentNullException(nameof(coroutine));
            new SequentialRun(coroutine, context ?? new CoroutineExecutionContext(), callback).Next();
        }

        private sealed class SequentialRun
        {
            private readonly IEnumerator<IResult> _steps;
            private readonly CoroutineExecutionContext _context;
            private readonly EventHandler<ResultCompletionEventArgs> _callback;

            public SequentialRun(IEnumerator<IResult> steps, CoroutineExecutionContext context,
                EventHandler<ResultCompletionEventArgs> callback)
            {
                _steps = steps;
                _context = context;
                _callback = callback;
            }

            public void Next()
            {
                IResult step;
                try
                {
                    if (!_steps.MoveNext())
                    {
                        Finish(new ResultCompletionEventArgs());
                        return;
                    }

                    step = _steps.Current;
                    Services.BuildUp(step);
                }
                catch (Exception ex)
                {
                    Finish(new ResultCompletionEventArgs { Error = ex });
                    return;
                }

                if (step == null)
                {
                    Next();
                    return;
                }

                step.Completed += OnStepCompleted;
                try
                {
                    step.Execute(_context);
                }
                catch (Exception ex)
                {
                    step.Completed -= OnStepCompleted;
                    Finish(new ResultCompletionEventArgs { Error = ex });
                }
            }

            private void OnStepCompleted(object sender, ResultCompletionEventArgs e)
            {
                ((IResult)sender).Completed -= OnStepCompleted;
                if (e.Error != null || e.WasCancelled)
                {
                    Finish(new ResultCompletionEventArgs { Error = e.Error, WasCancelled = e.WasCancelled });
                    return;
                }

                Next();
            }

            private void Finish(ResultCompletionEventArgs outcome)
            {
                _steps.Dispose();
                _callback?.Invoke(_context, outcome);
            }
        }
    }

    /// <summary>
    /// The bootstrapper's container hooks (GetInstance, GetAllInstances, BuildUp); until a bootstrapper
    /// sets them nothing is resolved and nothing is built up.
    /// </summary>
    internal static class Services
    {
        public static Func<Type, string, object> GetInstance = (service, key) =>
            throw new InvalidOperationException("No bootstrapper has been initialized to resolve " + service);

        public static Func<Type, IEnumerable<object>> GetAllInstances = service => new object[0];

        public static Action<object> BuildUp = instance => { };
    }
}
