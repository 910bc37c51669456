/*
 * Extends the ready-aware direct action with read-only checks. CanExecuteFailedReasons adds at
 * most one read-only reason, chosen by priority: locked project, project opened read-only,
 * read-only edition, then read-only view model. Two virtual flags let derived actions skip the
 * lock and item checks. Separately, NotifyCanExecuteChanged recomputes a cached read-only value
 * and forces a notification whenever that value changes.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;

    public abstract class ReadOnlyAwareDirectActionBase : ReadyAwareDirectActionBase
    {
        protected ReadOnlyAwareDirectActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// This returns the value cached by the last NotifyCanExecuteChanged call, not a fresh
        /// reading of the context.
        /// </summary>
        protected virtual bool IsReadOnly => this._isReadOnly;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var failedReason in base.CanExecuteFailedReasons)
                {
                    yield return failedReason;
                }

                // This is an else-if chain, so only the first match is reported. For example, a
                // locked project that also has a read-only view model yields only ProjectLocked.
                // If CanExecuteWhenProjectIsLocked is true, the chain falls through to the later
                // checks.
                if (!this.CanExecuteWhenProjectIsLocked && this.RibbonActionStateContext.TheProjectIsLocked)
                {
                    yield return Properties.Resources.ProjectLocked;
                }
                else if (!this.CanExecuteWhenItemIsReadOnly && this.RibbonActionStateContext.TheProjectWasOpenedReadOnly)
                {
                    // Both the project-opened-read-only check and the view-model check are skipped
                    // when CanExecuteWhenItemIsReadOnly is true. The edition check cannot be
                    // turned off.
                    yield return Properties.Resources.ProjectIsReadOnlyAccess;
                }
                else if (this.RibbonActionStateContext.TheEditionIsReadOnly)
                {
                    yield return Properties.Resources.ReadOnlyForProductEdition;
                }
                else if (!this.CanExecuteWhenItemIsReadOnly && this.RibbonActionStateContext.MyViewModelIsReadOnly)
                {
                    yield return Properties.Resources.ItemReadOnly;
                }
            }
        }

        public virtual bool CanExecuteWhenProjectIsLocked { get { return false; } }

        public virtual bool CanExecuteWhenItemIsReadOnly { get { return false; } }

        /// <summary>
        /// This cache is written only in NotifyCanExecuteChanged, so IsReadOnly reads false until
        /// that method has run once.
        /// </summary>
        private bool _isReadOnly;

        protected override bool NotifyCanExecuteChanged(bool forceNotify = false)
        {
            var newIsReadOnly = this.DetermineIsReadOnly();
            // The comparison reads IsReadOnly before the cache is updated. For example, a cached
            // false with a new true forces a notification even when forceNotify is false.
            var shouldNotify = forceNotify || newIsReadOnly != this.IsReadOnly;
            this._isReadOnly = newIsReadOnly;
            return base.NotifyCanExecuteChanged(shouldNotify);
        }

        protected virtual bool DetermineIsReadOnly()
        {
            // Unlike the reason list, this leaves out TheProjectWasOpenedReadOnly.
            return this.RibbonActionStateContext.TheProjectIsLocked || this.RibbonActionStateContext.TheEditionIsReadOnly || this.RibbonActionStateContext.MyViewModelIsReadOnly;
        }
    }
}
