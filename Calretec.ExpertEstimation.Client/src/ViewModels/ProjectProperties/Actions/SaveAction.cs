/*
 * A background save (per ExecutesInBackground) for project properties. DoSave checks
 * DetermineCanSave, then publishes a ProjectPropertiesSaveClientRequest through the client event
 * broker so listeners can fill its Data or set CancelSave. It then verifies access to linked
 * projects, prompting for passwords as often as needed, before sending UpdateProjectDetails.
 * DoSave returns true only when every step passes and the server returns no messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.ViewModels.Security;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Projects;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Actions
{
    [Shortcut(ModifierKeys.Control, Key.S)]
    [ExecutesInBackground("Saving Project Properties...")]
    [RibbonToolTip("Save this project's properties.")]
    [RibbonCaption("Save")]
    [RibbonGlyph("Save")]
    [RibbonGroup(RibbonGroup.FormatProperties, 2)]
    [RibbonOwnerViewId("3BF6A615-B6B4-4381-A73E-3C5865C12D3D")]
    [RibbonKeyTip("S")]
    public class SaveAction : SaveEditActionBase, IButtonAction, ISendCanSaveRequest
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IProjectCommandService _projectCommandService;
        private readonly IProjectInformationQueryService _projectInformationQueryService;
        private readonly IProjectsProvider _projectsProvider;

        public SaveAction(IClientEventBroker clientEventBroker, IProjectCommandService projectCommandService, ISecurityProvider securityProvider, IProjectInformationQueryService projectInformationQueryService, IProjectsProvider projectsProvider, IModalDialogProvider modalDialogProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _projectCommandService = projectCommandService;
            _projectInformationQueryService = projectInformationQueryService;
            _projectsProvider = projectsProvider;
            _modalDialogProvider = modalDialogProvider;
        }

        public override bool DoSave()
        {
            // DetermineCanSave is called as an extension on this instance; a false result ends the
            // save before any request is published.
            if (!this.DetermineCanSave())
            {
                return false;
            }

            // CancelSave and Data are read right after PublishClientRequest returns, so handlers
            // must set them during the publish call itself.
            var editModel = new ProjectPropertiesSaveClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(editModel);

            if (editModel.CancelSave)
            {
                return false;
            }

            // This DTO is the same object held in editModel.Data. Passwords written into it during
            // verification are therefore carried by the later UpdateProjectDetails request.
            var linkProjectDetails = editModel.Data.LinkedProjects.LinkedProjectInformation;

            // Declined or failed link verification ends the save without sending any update.
            if (!VerifyLinkProjectAccess(linkProjectDetails))
            {
                return false;
            }

            var saveResult = _projectCommandService.UpdateProjectDetails(new UpdateProjectDetailsRequest { ProjectProperties = editModel.Data });

            // Any message in the result counts as failure. All messages are joined one per line
            // into a single error alert and DoSave returns false.
            if (saveResult.Messages.Any())
            {
                Alert.OfError(Properties.Resources.Error, string.Join(Environment.NewLine, saveResult.Messages));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Repeatedly asks the server which linked projects are still inaccessible and shows a
        /// password dialog for exactly those. Each entered password is written into
        /// linkProjectDetails.Projects keyed by project id, and the server is queried again. The
        /// first dialog shows an empty error message; later rounds show the incorrect-password
        /// message. Returns true only when the last query reports no invalid ids.
        /// </summary>
        private bool VerifyLinkProjectAccess(LinkProjectDetailsDto linkProjectDetails)
        {
            var isValid = true;
            var invalidProjects = _projectInformationQueryService.GetInvalidLinkProjects(new GetInvalidLinkProjectsRequest { LinkProjectDetails = linkProjectDetails }).ProjectIds;
            var errorMessage = string.Empty;
            // Each invalid id returned by the server must exist among the provider's projects,
            // because the lookup below uses the indexer, not TryGetValue.
            var projectLookup = _projectsProvider.GetProjects().ToDictionaryWithCapacity(p => p.Id);

            while (isValid && invalidProjects.Any())
            {
                var projectAccessModels = invalidProjects
                    .Select(i => new ProjectAccessModel(projectLookup[i]))
                    .ToArray();

                var projectPasswordViewModel = new ValidateAccessViewModel(ClientEventBroker, errorMessage, projectAccessModels, SecurityProvider);

                // OnUIThread runs the dialog on the UI thread and waits for it, so result is set
                // before it is checked below, even though the save runs in the background.
                bool? result = null;
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    result = _modalDialogProvider.ShowModal(projectPasswordViewModel);
                });

                // A cancel clears isValid but does not break out at once. Passwords are still
                // copied and the server is queried one more time, and the return value comes from
                // that final query. For example, cancelling with two invalid projects still writes
                // two entries and re-queries before the loop ends.
                if (!result.GetValueOrDefault())
                {
                    isValid = false;
                }

                foreach (var projectAccessModel in projectAccessModels)
                {
                    // The indexer adds or overwrites the entry for each project, so a retry
                    // replaces the previous round's password.
                    linkProjectDetails.Projects[projectAccessModel.ProjectInfo.Id] = projectAccessModel.Password.ToTransportPayload();
                }

                invalidProjects = _projectInformationQueryService.GetInvalidLinkProjects(new GetInvalidLinkProjectsRequest { LinkProjectDetails = linkProjectDetails }).ProjectIds;

                // Set after the first round, so only repeat prompts tell the user that a password
                // was wrong.
                errorMessage = Properties.Resources.LinkedProjectPasswordIncorrectErrorMessage;
            }

            return !invalidProjects.Any();
        }

        /// <summary>
        /// Explicit interface implementation exposing the base class's broker under
        /// IHaveAClientEventBroker.
        /// </summary>
        IClientEventBroker IHaveAClientEventBroker.ClientEventBroker => ClientEventBroker;
    }
}
