/*
 * Builds a reversible operation and passes it to the caller through the completion callback; this
 * class does not run the operation itself. Execute checks CanExecute, then the virtual Confirm,
 * and returns silently if either fails. An ExecutesInBackgroundAttribute on the concrete class
 * moves the build onto TaskHelpers under a busy notification.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    using System;
    using System.Reflection;
    using Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications;
    using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
    using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;

    public abstract class ReversibleActionBase : ScopedActionBase, IReversibleAction
    {
        protected ReversibleActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        public void Execute(Action<IReversibleOperation> onCompletion = null)
        {
            if (!this.CanExecute)
            {
                // This returns without any message or callback. Callers cannot tell this case
                // apart from a declined confirmation.
                return;
            }

            if (!this.Confirm())
            {
                return;
            }

            if (this.GetType().GetCustomAttribute(typeof(ExecutesInBackgroundAttribute)) is ExecutesInBackgroundAttribute buildsInBackground)
            {
                TaskHelpers.RunAndCatchExceptions(() =>
                {
                    // The busy notification takes its text and interaction setting from the
                    // attribute. It is disposed once DoExecute returns or throws.
                    using (new Busy(buildsInBackground.Message, buildsInBackground.AllowInteraction))
                    {
                        this.DoExecute(onCompletion);
                    }
                });
            }
            else
            {
                this.DoExecute(onCompletion);
            }
        }

        public virtual bool Confirm()
        {
            return true;
        }

        private void DoExecute(Action<IReversibleOperation> onCompletion)
        {
            var operation = this.BuildOperation();
            // This is a reference comparison with the Stop sentinel. Returning it lets
            // BuildOperation cancel, and then onCompletion is never invoked.
            if (operation == ReversibleOperationBase.Stop)
            {
                return;
            }
            // With no callback, the built operation is discarded.
            onCompletion?.Invoke(operation);
        }

        public abstract IReversibleOperation BuildOperation();
    }
}
