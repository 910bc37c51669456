/*
 * Logs an exception with Serilog and shows the application error dialog for it, while letting the
 * coroutine continue.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.ErrorReporting;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class ShowErrorDialog : ResultBase
    {
        private readonly Exception _exception;
        private readonly string _message;

        public ShowErrorDialog(Exception e, string message = null)
        {
            _exception = e;
            // A null message falls back to the resource text UnhandledExceptionMessage.
            _message = message ?? Resources.UnhandledExceptionMessage;
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            //Log the error for when they fix it later if they don't during this session.
            Log.Error(_exception, _message);

            // The dialog runs on a thread-pool task with no context strings. Unlike Fail, this
            // step is not cancelled.
            Task.Run(() => ApplicationErrorHandler.HandleErrorWithDialog(_exception));
            return new ResultCompletionEventArgs();
        }
    }
}
