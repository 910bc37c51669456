/*
 * Runs a popup-style action through the abstract OnExecute. An ExecutesInBackgroundAttribute on
 * the concrete class decides whether the work runs through TaskHelpers or on the caller's thread.
 * Any exception from the work is turned into an error alert and is not rethrown.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    using System;
    using System.Reflection;
    using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
    using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
    using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;

    public abstract class PopupActionBase : ActionBase, IDirectAction
    {
        public PopupActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        public void ExecuteDirect()
        {
            this.Execute();
        }

        /// <summary>
        /// This always returns true; nothing here consults CanExecuteFailedReasons.
        /// </summary>
        public bool CanExecute => true; 

        public void Execute(Action onCompletion = null, bool forceActionToForeground = false)
        {
            // A caller can force the attributed work onto the current thread by passing
            // forceActionToForeground. ExecuteDirect always passes the defaults, so for it the
            // attribute alone decides.
            if (this.GetType().GetCustomAttribute(typeof(ExecutesInBackgroundAttribute)) is ExecutesInBackgroundAttribute && !forceActionToForeground)
            {
                TaskHelpers.RunAndCatchExceptions(() => this.DoExecute(onCompletion) );
            }
            else
            {
                this.DoExecute(onCompletion);
            }
        }

        private void DoExecute(Action onCompletion)
        {
            try
            {
                this.OnExecute();
                // onCompletion runs only if OnExecute returned normally. An exception thrown by
                // onCompletion itself is caught and alerted like one from OnExecute.
                onCompletion?.Invoke();
            }
            catch (Exception ex)
            {
                var completeErrorMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    // Only one level of inner exception is included. Its message is appended
                    // directly after the outer one, so "Failed" and "Timeout" become
                    // "FailedTimeout".
                    completeErrorMessage = completeErrorMessage + ex.InnerException.Message;
                }

                Alert.OfError("Error", completeErrorMessage);
            }
        }

        public abstract void OnExecute();
    }
}
