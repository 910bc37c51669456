/*
 * A ribbon button that removes password protection from the current project. OnExecute first
 * refuses while any other client is connected, listing those users. Otherwise it shows the removal
 * dialog and, only on a confirmed result, sends the entered existing password to the project
 * command service. The outcome is reported as an error alert with the rejection reasons or as a
 * success alert. IsProtected is seeded once from the current-project information provider, and
 * CanExecuteFailedReasons uses it to block the action when no password is set.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Security;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Projects;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Actions
{
    [RibbonGlyph("UnprotectProject")]
    [RibbonGroup(RibbonGroup.ProjectPassword, 1)]
    [Privilege(typeof(RemoveProjectPasswordPrivilege))]
    [RibbonToolTip("Disable password protection on this project.")]
    [RibbonCaption("Remove Password")]
    [RibbonKeyTip("R")]
    [RibbonOwnerViewId("3BF6A615-B6B4-4381-A73E-3C5865C12D3D")]
    public class RemovePasswordAction : BasePasswordAction, IButtonAction
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IProjectInformationQueryService _projectInformationQueryService;
        private readonly ICurrentProject _currentProject;
        private readonly IProjectCommandService _projectCommandService;

        public RemovePasswordAction(ISecurityProvider securityProvider, IModalDialogProvider modalDialogProvider, IClientEventBroker clientEventBroker, IProjectInformationQueryService projectInformationQueryService, ICurrentProjectInformationProvider currentProjectInformationProvider, ICurrentProject currentProject, IProjectCommandService projectCommandService, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _modalDialogProvider = modalDialogProvider;
            _clientEventBroker = clientEventBroker;
            _projectInformationQueryService = projectInformationQueryService;
            _currentProject = currentProject;
            _projectCommandService = projectCommandService;

            // IsProtected is taken from the provider at construction; this class does not read the
            // provider again afterwards.
            IsProtected = currentProjectInformationProvider.IsProtected;
        }

        /// <summary>
        /// Yields the base reasons, then adds a reason while this scope is being edited and another
        /// when the project has no password.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var cannotExecute in base.CanExecuteFailedReasons)
                {
                    yield return cannotExecute;
                }

                if (RibbonActionStateContext.MyScopeIsBeingEdited)
                {
                    yield return Properties.Resources.CannotRemovePasswordWhileEditing;
                }

                if (!IsProtected)
                {
                    yield return Properties.Resources.NoPasswordSet;
                }
            }
        }

        public override void OnExecute()
        {
            // Every connected client except this one, matched by ClientId, is collected by user
            // name. For example, with three clients connected including this one, the array holds
            // the other two names.
            var clientsToBlockLock = _projectInformationQueryService.GetConnectedClients(new GetConnectedClientsRequest()).ConnectedClients
                .Where(i => i.Id != _currentProject.ClientId)
                .Select(i => i.UserName).ToArray();

            // Any other connected client aborts before the dialog opens. Their names are joined
            // one per line into the formatted error message.
            if (clientsToBlockLock.Any())
            {
                Alert.OfError(Properties.Resources.Password, Properties.Resources.CannotRemovePasswordWithOtherClientsStillConnectedToProjectFormattedMessage.FormatWith(string.Join("\n", clientsToBlockLock)));
                return;
            }

            // The dialog receives the current protection flag and ExistingAllowReadOnlyAccess from
            // the base class, along with the broker and security provider.
            var removePasswordViewModel = new ProjectProtectedRemovalViewModel(_clientEventBroker, SecurityProvider, IsProtected, ExistingAllowReadOnlyAccess);

            var dialogResult = _modalDialogProvider.ShowModal(removePasswordViewModel);

            // GetValueOrDefault treats a null result (dialog closed without a result) the same as
            // false, so both cancel without contacting the server.
            if (!dialogResult.GetValueOrDefault()) return;

            var existingPassword = removePasswordViewModel.ExistingPassword;

            // The password typed in the dialog is converted with ToTransportPayload before it goes
            // into the request.
            var response = _projectCommandService.RemoveProjectProtection(new RemoveProjectProtectionRequest { Data = existingPassword.ToTransportPayload() });
            // On rejection, each reason is shown on its own line and the success alert is skipped;
            // success is reported only when Success is true.
            if (!response.Success)
            {
                Alert.OfError(Properties.Resources.Password, string.Join("\n", response.ReasonsWhySaveWasRejected));
                return;
            }

            Alert.OfSuccess(Properties.Resources.Password, Properties.Resources.PasswordSuccessfullyRemovedMessage);
        }
    }
}
