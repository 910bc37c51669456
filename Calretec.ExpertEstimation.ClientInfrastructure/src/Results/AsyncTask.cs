/*
 * Runs an action as a Caliburn.Micro coroutine step without holding up the caller, and wraps it in
 * a Busy notice unless told not to. ExecuteAction starts the action through
 * TaskHelpers.RunAndCatchExceptions and returns at once. When the task ends,
 * ProcessExecutionResult switches to the UI thread. On success it raises Completed and then the
 * success callback. On failure it maps each inner exception to a handler result, runs those as a
 * new coroutine and raises Completed as cancelled. The fluent methods take effect only if called
 * before their values are read: the busy settings when the action starts, the handlers when it
 * ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class AsyncTask : ResultBase
    {
        private readonly Action _action;
        private readonly bool _allowInteraction;
        /// <summary>
        /// Keyed by exact exception type. The Exception entry is the fallback for every type
        /// without its own entry. The ValidationException entry is separate, so replacing one
        /// leaves the other unchanged.
        /// </summary>
        private readonly IDictionary<Type, Func<Exception, IResult>> _exceptionHandlers;
        private Action _onSuccess;
        private bool _ignoreBusy;
        private string _busyMessage = "Loading...";

        protected AsyncTask(Action action, bool allowInteraction)
        {
            _action = action;
            _allowInteraction = allowInteraction;
            // Both defaults report through Fail with the same context text. DescribeErrorContext
            // builds that text when the handler runs, so a later WithBusyMessage still shows up in
            // it.
            _exceptionHandlers = new Dictionary<Type, Func<Exception, IResult>>
                                     {{typeof (Exception), (exception => Fail.WithException(exception, DescribeErrorContext()))},
                                      {typeof (ValidationException), (exception => Fail.WithException(exception, DescribeErrorContext()))}};
            // Completed must not fire when ExecuteAction returns, because the action is still
            // running; ProcessExecutionResult raises it instead.
            SuppressOnCompleted = true;
        }

        private string DescribeErrorContext()
        {
            return "While running task '{0}'".FormatWith(_busyMessage);
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            // The continuation hands ProcessExecutionResult a fresh context, so the error
            // coroutine does not receive the context passed to this method.
            TaskHelpers.RunAndCatchExceptions(ExecuteActionInternal).ContinueWith(result =>
                                                                                      {
                                                                                          ProcessExecutionResult(result, new CoroutineExecutionContext());
                                                                                      });

            return new ResultCompletionEventArgs();
        }

        public override void ProcessExecutionResult(Task result, CoroutineExecutionContext context)
        {
            Caliburn.Micro.Execute.OnUIThread(() =>
                                   {
                                       if (result.Exception == null)
                                       {
                                           // Completed is raised before _onSuccess is invoked.
                                           OnCompleted(new ResultCompletionEventArgs());

                                           _onSuccess?.Invoke();
                                       }
                                       else
                                       {
                                           // Each inner exception gets its own handler result;
                                           // handlers are matched on the calvetro runtime type, not
                                           // on base types.
                                           var exceptionResults = new List<IResult>();
                                           result.Exception.Handle(ex =>
                                           {
                                               var type = ex.GetType();
                                               var exceptionHandler = GetHandlerForExceptionType(type);
                                               exceptionResults.Add(exceptionHandler(ex));
                                               // Returning true marks every inner exception as
                                               // handled, so Handle does not rethrow.
                                               return true;
                                           });

                                           Coroutine.BeginExecute(exceptionResults.GetEnumerator(), context);
                                           // The error results are started first. Then the step
                                           // reports itself cancelled, with the whole
                                           // AggregateException attached, which stops the
                                           // surrounding coroutine.
                                           OnCompleted(new ResultCompletionEventArgs {Error = result.Exception, WasCancelled = true});
                                       }
                                   });
        }

        [DebuggerStepThrough]
        private void ExecuteActionInternal()
        {
            if (_ignoreBusy)
            {
                _action();
                return;
            }

            // The Busy notice is disposed when the action ends, including when it throws.
            using (new Busy(_busyMessage, _allowInteraction))
                _action();
        }

        private Func<Exception, IResult> GetHandlerForExceptionType(Type exceptionType)
        {
            // Lookup is by calvetro type, so a handler for a base class never catches a derived
            // exception.
            if (!_exceptionHandlers.TryGetValue(exceptionType, out Func<Exception, IResult> handler))
                return _exceptionHandlers[typeof (Exception)];
            return handler;
        }

        /// <summary>
        /// allowInteraction is passed on to Busy and defaults to true.
        /// </summary>
        public static AsyncTask For(Action action, bool allowInteraction = true)
        {
            return new AsyncTask(action, allowInteraction);
        }

        /// <summary>
        /// Skips the Busy wrapper. A busy message that has been set still appears in the default
        /// error context.
        /// </summary>
        public AsyncTask WithoutBusyMessage()
        {
            _ignoreBusy = true;

            return this;
        }

        public AsyncTask WithBusyMessage(string busyMessage)
        {
            _busyMessage = busyMessage;

            return this;
        }

        public AsyncTask OnSuccess(Action onComplete)
        {
            _onSuccess = onComplete;

            return this;
        }

        /// <summary>
        /// Replaces the fallback used for every exception type without its own handler. The default
        /// ValidationException handler stays as it was.
        /// </summary>
        public AsyncTask Catch(Func<Exception, IResult> catchBlock)
        {
            return Catch<Exception>(catchBlock);
        }

        public AsyncTask Catch<TException>(Func<TException, IResult> catchBlock) where TException : Exception
        {
            // The cast cannot fail. Handlers are looked up by exact runtime type, and the fallback
            // registered under Exception accepts any exception.
            _exceptionHandlers[typeof (TException)] = (ex => catchBlock((TException) ex));
            return this;
        }

        /// <summary>
        /// finallyBlock runs only on failure, and only for exceptions that resolve to the
        /// ValidationException or fallback handler; an exception with its own Catch&lt;T&gt;
        /// handler bypasses it. It runs before the wrapped handler creates its result.
        /// </summary>
        public AsyncTask Finally(Action<Exception> finallyBlock)
        {
            if (finallyBlock == null)
            {
                throw new ArgumentNullException("finallyBlock");
            }

            // Captures the current default and validation handlers now, so Finally must be chained
            // after any Catch for Exception or ValidationException, or that Catch replaces this one.
            var defaultHandler = GetHandlerForExceptionType(typeof (Exception));
            var validationHandler = GetHandlerForExceptionType(typeof (ValidationException));

            Catch<ValidationException>(ex =>
            {
                finallyBlock(ex);
                return validationHandler(ex);
            });

            return Catch(ex =>
            {
                finallyBlock(ex);
                return defaultHandler(ex);
            });
        }
    }
}
