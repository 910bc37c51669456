/*
 * The common base for actions tied to a tab scope. It puts "tab not active" and "project closing"
 * reasons in front of the inherited ones, and it holds the Guid lock scope assigned through
 * SetLockScope.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.Security;

    public abstract class ScopedActionBase : ActionBase, IHaveLockScope
    {
        protected ScopedActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                if (!this.RibbonActionStateContext.MyScopeIsActive)
                {
                    // These two checks are independent, so both messages can appear together
                    // before the inherited reasons.
                    yield return Properties.Resources.TabNotActive;
                }

                if (this.RibbonActionStateContext.AProjectIsClosing)
                {
                    yield return Properties.Resources.ProjectIsClosing;
                }

                foreach (var failedReason in base.CanExecuteFailedReasons)
                {
                    yield return failedReason;
                }
            }
        }

        /// <summary>
        /// The setter is private, so SetLockScope is the only way to change it from outside. A
        /// change notification is raised only when the new Guid differs from the stored one.
        /// </summary>
        public virtual Guid LockScope { get { return this._lockScope; } private set { if (Equals(this._lockScope, value)) return; this._lockScope = value; NotifyOfPropertyChange(nameof(LockScope)); } }

        /// <summary>
        /// This is virtual, so a derived action can intercept or transform the scope before it is
        /// stored.
        /// </summary>
        public virtual void SetLockScope(Guid lockScope)
        {
            this.LockScope = lockScope;
        }

        private Guid _lockScope;
    }
}
