/*
 * Adds a lock check to the reasons a grid-editing-aware direct action cannot run. The inherited
 * reasons are yielded first, and the locked message is appended last when the ribbon state context
 * reports the action's scope as locked. Derived actions can change that message by overriding
 * LockedError.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;

    public abstract class LockedAwareDirectActionBase : GridIsEditingAwareDirectActionBase
    {
        protected LockedAwareDirectActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        protected virtual string LockedError => Properties.Resources.ItemLocked;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var failedReason in base.CanExecuteFailedReasons)
                {
                    yield return failedReason;
                }

                // The iterator is lazy, so this lock flag is read only after the caller has
                // enumerated every inherited reason.
                if (this.RibbonActionStateContext.MyScopeIsLocked)
                {
                    yield return this.LockedError;
                }
            }
        }
    }
}
