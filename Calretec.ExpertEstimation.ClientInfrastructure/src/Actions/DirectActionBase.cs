/*
 * Base for actions run directly without undo: Execute either runs the work at once or hands it to
 * TaskHelpers.RunAndCatchExceptions when the concrete type has ExecutesInBackgroundAttribute, and
 * DoExecute turns any exception into an error alert.
 */
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    /// <summary>
    /// Actions which are executed directly, and don't allow redo/undo
    /// </summary>
    public abstract class DirectActionBase : ScopedActionBase, IDirectAction
    {
        protected DirectActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// Calls Execute with defaults, so the background attribute is still honoured and no
        /// completion callback runs.
        /// </summary>
        public void ExecuteDirect()
        {
            Execute();
        }

        /// <summary>
        /// Executes the operation
        /// </summary>
        public void Execute(System.Action onCompletion = null, bool forceActionToForeground = false)
        {
            var buildsInBackground =
                GetType().GetCustomAttribute(typeof(ExecutesInBackgroundAttribute)) as ExecutesInBackgroundAttribute;

            // Passing forceActionToForeground as true ignores the attribute; unlike
            // DefaultTabActionBase, no busy notification wraps the background run.
            if (buildsInBackground != null && !forceActionToForeground)
            {
                Extensions.TaskHelpers.RunAndCatchExceptions(() =>
                {
                    DoExecute(onCompletion);
                });
            }
            else
            {
                DoExecute(onCompletion);
            }
        }

        private void DoExecute(System.Action onCompletion)
        {
            try
            {
                OnExecute();
                // The callback sits inside the try, so its own exceptions are also reported as
                // alerts.
                if (onCompletion != null) onCompletion();
            }
            catch (System.Exception exc)
            {
                var msg = exc.Message;
                // The inner message is appended with no separator, so "Save failed" and "Disk
                // full" give "Save failedDisk full".
                if (exc.InnerException != null)
                    msg += exc.InnerException.Message;

                Alert.OfError("Error", msg, exc);
            }
        }

        /// <summary>
        /// Executes when the action gets fired
        /// </summary>
        public abstract void OnExecute();
    }
}
