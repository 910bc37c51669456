/*
 * Base for ribbon actions that only need an open project: it adds a no-project reason to the
 * inherited preconditions and runs the subclass's OnExecute. When the concrete type carries
 * ExecutesInBackgroundAttribute, the run goes through TaskHelpers.RunAndCatchExceptions inside a
 * busy notification; otherwise it runs on the calling path.
 */
using System.Collections.Generic;
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    /// <summary>
    /// Actions for ribbon commands which don't require actions on currently edited grids
    /// </summary>
    public abstract class DefaultTabActionBase : ActionBase, IDirectAction
    {
        protected DefaultTabActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// Defines the precondition for the operation
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // Inherited reasons come first and NoProjectOpened is appended after them; the
                // iterator is lazy, so the project state is read on each enumeration.
                foreach (var result in base.CanExecuteFailedReasons)
                    yield return result;

                if (!RibbonActionStateContext.AProjectIsOpen)
                    yield return Resources.NoProjectOpened;
            }
        }

        /// <summary>
        /// Executes the operation
        /// </summary>
        public void Execute(System.Action onCompletion = null, bool forceActionToForeground = false)
        {
            // GetType() reads the attribute from the concrete subclass, not from this base.
            var buildsInBackground =
                GetType().GetCustomAttribute(typeof(ExecutesInBackgroundAttribute)) as ExecutesInBackgroundAttribute;

            if (buildsInBackground != null && !forceActionToForeground)
            {
                Extensions.TaskHelpers.RunAndCatchExceptions(() =>
                {
                    // The Busy object is disposed when DoExecute returns or throws, which ends the
                    // notification.
                    using (new BusyNotifications.Busy(buildsInBackground.Message, buildsInBackground.AllowInteraction))
                    {
                        DoExecute(onCompletion);
                    }
                });
            }
            else
            {
                DoExecute(onCompletion);
            }
        }

        private void DoExecute(System.Action onCompletion)
        {
            OnExecute();
            // The callback runs only after OnExecute returns normally; an exception from OnExecute
            // skips it and is not caught here.
            if (onCompletion != null) onCompletion();
        }

        /// <summary>
        /// Executes when the action gets fired
        /// </summary>
        public abstract void OnExecute();
    }
}
