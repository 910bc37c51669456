/*
 * Validates an object as a coroutine step through ValidateAndRetrieveResults and keeps the outcome
 * in Result. On failure it shows an error alert. AndWarn then lets the coroutine continue, while
 * AndStop cancels it.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class Validate : ResultBase
    {
        private readonly object _toValidate;
        private readonly bool _cancelIfInvalid;
        private string _failedMessage;
        /// <summary>
        /// Set by FailedMessage so that the supplied text is used even when it is null or empty,
        /// instead of the validation result's own text.
        /// </summary>
        private bool _useSuppliedMessage;

        private Validate(object toValidate, bool cancelIfInvalid)
        {
            _toValidate = toValidate;
            _cancelIfInvalid = cancelIfInvalid;
        }

        /// <summary>
        /// Null until ExecuteAction has run.
        /// </summary>
        public ExpertEstimationValidationResult Result { get; private set; }

        public static Validate AndWarn(object toValidate)
        {
            return new Validate(toValidate, false);
        }

        public static Validate AndStop(object toValidate)
        {
            return new Validate(toValidate, true);
        }

        public Validate FailedMessage(string failedMessage)
        {
            _failedMessage = failedMessage;
            _useSuppliedMessage = true;

            return this;
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            Result = _toValidate.ValidateAndRetrieveResults();
            if (Result.IsValid)
                return new ResultCompletionEventArgs();

            // Without a supplied message, the alert shows Result.ToString().
            var message = _useSuppliedMessage ? _failedMessage : Result.ToString();
            Alert.OfError("Validation Failed", message);

            return new ResultCompletionEventArgs {WasCancelled = _cancelIfInvalid};
        }
    }
}
