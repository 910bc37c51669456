/*
 * Ends a coroutine because of an exception. It starts error reporting through
 * ApplicationErrorHandler on a thread-pool task without waiting for it, and completes the step as
 * cancelled with the exception attached.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.ErrorReporting;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class Fail : ResultBase
    {
        private readonly Exception _exception;
        private readonly string[] _errorContext;

        /// <summary>
        /// The context strings are passed on to the error handler. Calling with no context gives an
        /// empty array, while an explicit null array throws.
        /// </summary>
        public static Fail WithException(Exception exception, params string[] context)
        {
            return new Fail(exception, context);
        }

        private Fail(Exception exception, string[] errorContext)
        {
            _exception = exception ?? throw new ArgumentNullException(nameof(exception));
            _errorContext = errorContext ?? throw new ArgumentNullException(nameof(errorContext));
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            Task.Run(() => ApplicationErrorHandler.HandleErrorWithDialog(_exception, _errorContext));

            // The step completes before the dialog task has necessarily run.
            return new ResultCompletionEventArgs {WasCancelled = true, Error = _exception};
        }
    }
}
