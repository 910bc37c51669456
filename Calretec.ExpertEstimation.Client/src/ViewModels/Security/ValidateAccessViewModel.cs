using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.Security
{
    /// <summary>
    /// Dialog that asks for the password of each protected project given. The passwords are
    /// written into the project access models; the caller sends them to the server to check.
    /// </summary>
    public class ValidateAccessViewModel : PopupViewModel
    {
        public ValidateAccessViewModel(IClientEventBroker clientEventBroker, string errorMessage,
            IEnumerable<ProjectAccessModel> projects, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            ClientEventBroker = clientEventBroker;
            SecurityProvider = securityProvider;
            ErrorMessage = errorMessage;
            Projects = (projects ?? Enumerable.Empty<ProjectAccessModel>()).ToArray();
            DisplayName = "Project Passwords";
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected ISecurityProvider SecurityProvider { get; }

        /// <summary>
        /// Shown above the projects, e.g. after an incorrect password; empty the first time.
        /// </summary>
        public string ErrorMessage { get; }

        public bool HasErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

        public IReadOnlyList<ProjectAccessModel> Projects { get; }

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);
    }
}
