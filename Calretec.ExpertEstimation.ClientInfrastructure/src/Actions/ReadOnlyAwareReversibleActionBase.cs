/*
 * Extends the ready-aware reversible action with one read-only reason. The reason is appended
 * after the inherited ones whenever IsReadOnly is true. IsReadOnly combines four ribbon-context
 * flags, and derived actions can override both the test and its message.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;

    public abstract class ReadOnlyAwareReversibleActionBase : ReadyAwareReversibleActionBase
    {
        protected ReadOnlyAwareReversibleActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        protected virtual string IsReadOnlyError => Properties.Resources.ItemReadOnly;

        /// <summary>
        /// This is recomputed on every read, with no caching and no opt-out flags. It is true if
        /// any one of the four context conditions holds.
        /// </summary>
        public virtual bool IsReadOnly => this.RibbonActionStateContext.TheProjectIsLocked || this.RibbonActionStateContext.TheProjectWasOpenedReadOnly || this.RibbonActionStateContext.TheEditionIsReadOnly || this.RibbonActionStateContext.MyViewModelIsReadOnly;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var failedReason in base.CanExecuteFailedReasons)
                {
                    yield return failedReason;
                }

                if (this.IsReadOnly)
                {
                    // One message covers all four causes, so the user is not told which flag
                    // triggered it.
                    yield return this.IsReadOnlyError;
                }
            }
        }
    }
}
