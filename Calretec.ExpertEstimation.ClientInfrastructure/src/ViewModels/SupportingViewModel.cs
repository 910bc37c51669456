using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// Base of the panels that support another screen (e.g. the item notes tool window): it works
    /// in the lock scope of the screen that opened it, which it is given when it is created.
    /// </summary>
    public abstract class SupportingViewModel : ViewModel
    {
        protected SupportingViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
        }

        /// <summary>
        /// The screen this panel currently supports (the focused tab), or null when there is none.
        /// </summary>
        protected virtual ViewModel GetFocusedViewModel() => null;

        /// <summary>
        /// The lock scope of the supported screen; setting it moves this panel into that scope.
        /// </summary>
        public new Guid LockScope
        {
            get => base.LockScope;
            protected set => SetLockScope(value);
        }
    }
}
