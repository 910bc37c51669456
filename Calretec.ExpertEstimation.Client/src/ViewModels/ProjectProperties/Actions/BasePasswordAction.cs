using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Actions
{
    /// <summary>
    /// Shared part of the project password actions: keeps the current project's protection state
    /// (password set, read-only access allowed) up to date from the protection-changed message.
    /// </summary>
    public abstract class BasePasswordAction : DirectActionBase, IHandle<CurrentProjectProtectionChangedClientMessage>
    {
        protected BasePasswordAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// The current project has a password.
        /// </summary>
        protected bool IsProtected { get; set; }

        /// <summary>
        /// The current project's password still lets users open it read-only.
        /// </summary>
        protected bool ExistingAllowReadOnlyAccess { get; set; }

        public void Handle(CurrentProjectProtectionChangedClientMessage message)
        {
            IsProtected = message.IsProtected;
            ExistingAllowReadOnlyAccess = message.AllowReadOnlyAccess;
            NotifyCanExecuteChanged();
        }
    }
}
