/*
 * Base for the coroutine steps in this folder. Execute calls the subclass's ExecuteAction and
 * raises Completed with what it returns. A subclass that finishes later sets SuppressOnCompleted
 * and calls OnCompleted itself, for example from ProcessExecutionResult. That method reports a
 * task's outcome on the UI thread and turns each exception into a Fail result run as its own
 * coroutine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public abstract class ResultBase : IResult
    {
        public event EventHandler<ResultCompletionEventArgs> Completed;

        public abstract ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context);

        /// <summary>
        /// When true, Execute does not raise Completed, so the subclass must raise it itself or the
        /// coroutine does not advance.
        /// </summary>
        protected bool SuppressOnCompleted { get; set; }

        [SuppressMessage("ReSharper", "LocalizableElement")]
        public virtual void ProcessExecutionResult(Task result, CoroutineExecutionContext context)
        {
            Caliburn.Micro.Execute.OnUIThread(() =>
                                   {
                                       if (result.Exception == null)
                                       {
                                           OnCompleted(new ResultCompletionEventArgs());
                                       }
                                       else
                                       {
                                           var exceptionResults = new List<IResult>();
                                           // Every inner exception is marked handled so Handle
                                           // does not rethrow. Each one gets the same generic
                                           // context text.
                                           result.Exception.Handle(ex =>
                                                                       {
                                                                           exceptionResults.Add(Fail.WithException(ex, "While running task"));
                                                                           return true;
                                                                       });

                                           Coroutine.BeginExecute(exceptionResults.GetEnumerator(), context);
                                           // Raised after the error coroutine has been started,
                                           // with WasCancelled set so the surrounding coroutine
                                           // stops.
                                           OnCompleted(new ResultCompletionEventArgs {Error = result.Exception, WasCancelled = true});
                                       }
                                   });
        }

        protected void OnCompleted(ResultCompletionEventArgs e)
        {
            // Nothing happens when there are no subscribers.
            Completed?.Invoke(this, e);
        }

        public void Execute(CoroutineExecutionContext context)
        {
            var result = ExecuteAction(context);
            if (!SuppressOnCompleted)
                OnCompleted(result);
        }
    }
}
