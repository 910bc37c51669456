/*
 * Puts an owner-readiness check in front of the direct action's inherited reasons for not running.
 * When the ribbon state context reports the owner as not ready, NotReadyError is yielded first.
 * Derived actions can override that message.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;

    public abstract class ReadyAwareDirectActionBase : DirectActionBase
    {
        protected ReadyAwareDirectActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        protected virtual string NotReadyError => Properties.Resources.ItemNotReady;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                if (!this.RibbonActionStateContext.MyOwnerIsReady)
                {
                    // Yielding this before the inherited reasons makes the not-ready message the
                    // first entry whenever it applies.
                    yield return this.NotReadyError;
                }

                foreach (var failedReason in base.CanExecuteFailedReasons)
                {
                    yield return failedReason;
                }
            }
        }
    }
}
