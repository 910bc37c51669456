/*
 * Asks for the current project password before the password is removed. Ok is enabled only when
 * the project is protected and a password has been typed. After the dialog closes,
 * ExistingPassword holds what the user entered for the caller to use.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.Security
{
    /// <summary>
    /// Dialog in which the user confirms the removal of the project password by entering it.
    /// The server checks the password; the dialog only asks for one.
    /// </summary>
    public class ProjectProtectedRemovalViewModel : PopupViewModel
    {
        private string _existingPassword;

        public ProjectProtectedRemovalViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            bool isProtected, bool existingAllowReadOnlyAccess)

            : base(clientEventBroker, securityProvider)

        {
            ClientEventBroker = clientEventBroker;
            SecurityProvider = securityProvider;
            IsProtected = isProtected;
            ExistingAllowReadOnlyAccess = existingAllowReadOnlyAccess;
            DisplayName = "Remove Password";
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected ISecurityProvider SecurityProvider { get; }

        public bool IsProtected { get; }

        public bool ExistingAllowReadOnlyAccess { get; }

        public string ExistingPassword
        {
            get => _existingPassword;
            set
            {
                _existingPassword = value;
                NotifyOfPropertyChange();
                // CanOk depends on the password, so its notification is raised here to enable or
                // disable Ok as the user types.
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        /// <summary>
        /// For an unprotected project Ok stays disabled whatever is typed. A null or empty password
        /// also keeps it disabled.
        /// </summary>
        public bool CanOk => IsProtected && !string.IsNullOrEmpty(ExistingPassword);

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);
    }
}
