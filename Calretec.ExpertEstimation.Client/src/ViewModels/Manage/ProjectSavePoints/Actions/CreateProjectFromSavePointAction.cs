/*
 * Ribbon command that creates a new project from the one SavePoint selected in the SavePoints
 * grid, then offers to open it. Handle stores each selection and triggers a can-execute refresh,
 * so CanExecuteFailedReasons and OnExecute both read the last stored array. OnExecute checks the
 * project id, selection and folder privilege again, and may ask on the UI thread whether earlier
 * SavePoints should be carried over. It then sends one request to the project management command
 * service and reports the outcome as an alert. On success it asks whether to open the new project,
 * and on Yes publishes an open request against the connected server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectSavePoints;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Manage.ProjectSavePoints;
using Calretec.ExpertEstimation.Security.ProjectList;
using Calretec.ExpertEstimation.Shell.Contracts.Attributes;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints.Actions
{
    /// <summary>
    /// The attributes place the command second in the SavePoints actions group of the owning view,
    /// require the create-from-SavePoint privilege and mark it to execute in the background, which
    /// is why OnExecute shows its dialogs through Execute.OnUIThread.
    /// </summary>
    [ExecutesInBackground("Creating and opening new Project...")]
    [Privilege(typeof(CreateProjectFromSavePointPrivilege))]
    [RibbonGroup(RibbonGroup.Project_SavePoints_Actions, 2)]
    [RibbonGlyph("CreateProjectFromSavePoint", IconSize.Size14)]
    [RibbonOwnerViewId("907EDEAC-11D8-47BB-90C0-649A44B1BA0B")]
    [RibbonCaption("Create Project from SavePoint")]
    [RibbonToolTip("Creates a new Project based on the currently selected SavePoint.")]
    [RibbonKeyTip("CR")]
    public class
        CreateProjectFromSavePointAction : ReadyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<ProjectSavePointViewModel>>
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IConnectedServerDetails _connectedServerDetails;
        /// <summary>
        /// Holds the last selection received in Handle and is null until the first selection
        /// message arrives; it may hold several rows even though only one is allowed.
        /// </summary>
        private ProjectSavePointViewModel[] _selectedSavePoints;

        public CreateProjectFromSavePointAction([NotNull] ISecurityProvider securityProvider,
            [NotNull] IProductEditionProvider productEditionProvider,
            [NotNull] IModalDialogProvider modalDialogProvider,
            [NotNull] IProjectManagementCommandService projectManagementCommandService,
            [NotNull] ICurrentProjectInformationProvider currentProjectInformationProvider,
            [NotNull] IClientEventBroker clientEventBroker,
            [NotNull] IConnectedServerDetails connectedServerDetails)
            : base(securityProvider, productEditionProvider)
        {
            _modalDialogProvider = modalDialogProvider;
            _projectManagementCommandService = projectManagementCommandService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _clientEventBroker = clientEventBroker;
            _connectedServerDetails = connectedServerDetails;
        }

        /// <summary>
        /// An empty sequence enables the command, and base reasons come first. Example: with two
        /// rows selected where the first has no export, both the single-selection and no-backup
        /// messages are yielded, and the folder check still runs after them.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // Null and empty selections give the same message, and the else branch guarantees
                // that First() below has an element.
                if (_selectedSavePoints.IsNullOrEmpty())
                    yield return Properties.Resources.NoProjectSavePointsSelected;
                else
                {
                    if (_selectedSavePoints.Length > 1)
                        yield return Properties.Resources.OnlyOneSavePointSelectedForCreatingNewProject;

                    // Only the first row is inspected; the command is refused when it has no
                    // project export.
                    if (!_selectedSavePoints.First().HasProjectExport)
                        yield return Properties.Resources.SelectedSavePointNoProjectBackup;
                }

                // Evaluated whatever the selection is, so a user without the folder privilege sees
                // this reason even with a valid row.
                if (!CanCreateProjectInFolder())
                    yield return Properties.Resources.SavePointsNoPrivilegeCreateProjectInFolder;
            }
        }

        /// <summary>
        /// Checks the create-within-folder privilege on the folder of the current project; the
        /// false argument is passed to HasAccessAtNode as given.
        /// </summary>
        private bool CanCreateProjectInFolder()
        {
            var folderId = _currentProjectInformationProvider.FolderId;
            return SecurityProvider.HasAccessAtNode<CanCreateProjectWithinFolderPrivilege>(folderId, false);
        }

        /// <summary>
        /// Repeats the rules that matter for the request (a non-empty project id, a selected row
        /// and the folder privilege) before doing anything; in a multi-selection only the first row
        /// is used.
        /// </summary>
        public override void OnExecute()
        {
            var projectId = _currentProjectInformationProvider.ProjectId;

            var selectedProjectSavePoint = _selectedSavePoints.FirstOrDefault();

            // Returns silently, with no alert, when there is no current project id or no selected
            // row.
            if (Equals(projectId, Guid.Empty) || selectedProjectSavePoint is null)
                return;

            if (!CanCreateProjectInFolder())
            {
                return;
            }

            // Cancel is the starting value, so the command stops if the dialog leaves it
            // unchanged; when no prompt is shown the value is never read.
            var result = MessageBoxResult.Cancel;
            if (selectedProjectSavePoint.HasProjectExportWithSavePoints)
            {
                // ShowMessageBox runs on the UI thread and writes the captured result, which the
                // next line reads, so the code relies on OnUIThread finishing the dialog before it
                // returns.
                Caliburn.Micro.Execute.OnUIThread((() => { result = _modalDialogProvider.ShowMessageBox(Properties.Resources.IncludeSavePointsInNewProjectMessage, Properties.Resources.IncludeSavePointsInNewProjectTitleMessage, MessageBoxButton.YesNoCancel, MessageBoxImage.None, MessageBoxResult.Cancel); }));
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // Yes includes earlier SavePoints and No excludes them; without a prompt the flag
            // stays false. Example: the user answers No, the comparison is false and
            // IncludePreviousSavePoints is sent as false.
            var includePreviousSavePoints = false;
            if (selectedProjectSavePoint.HasProjectExportWithSavePoints)
                includePreviousSavePoints = (result == MessageBoxResult.Yes);

            ProjectCreatedResponseBase createProjectResponse;
            // The busy notification wraps only the service call, so it is disposed before any
            // alert or dialog appears; its false argument is passed as given.
            using (new Busy("Creating Project from SavePoint", false))
            {
                createProjectResponse =
                    _projectManagementCommandService.CreateNewProjectBasedOnSavePoint(
                        new CreateNewProjectBasedOnSavePointRequest
                        {
                            ProjectId = projectId,
                            ProjectSavePointId = selectedProjectSavePoint.Id,
                            IncludePreviousSavePoints = includePreviousSavePoints
                        });
            }

            // On failure all error messages are joined with CRLF into one alert and the method
            // stops, so the open prompt only follows a successful create.
            if (createProjectResponse.Success)
            {
                Alert.OfSuccess(Properties.Resources.ProjectCreatedFromSavePointTitle,
                                Properties.Resources.ProjectCreatedFromSavePointMessage);
            }
            else
            {
                Alert.OfError(Properties.Resources.ProjectCreateFailedFromSavePointTitle,
                              string.Join("\r\n", createProjectResponse.ErrorMessages.Select(m => m.ErrorMessage)));
                return;
            }

            // Any answer other than Yes ends the method without opening the new project.
            var openResult = MessageBoxResult.No;
            Caliburn.Micro.Execute.OnUIThread((() => { openResult = _modalDialogProvider.ShowMessageBox(Properties.Resources.OpenNewProjectMessage, Properties.Resources.OpenNewProjectTitleMessage, MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.Cancel); }));
            if (openResult != MessageBoxResult.Yes)
                return;

            // The open request carries the current server's host-with-transport value and the id
            // from the create response; the true argument is passed to PublishClientRequest as
            // given.
            var hostWithTransport = _connectedServerDetails.HostWithTransport;
            _clientEventBroker.PublishClientRequest(
                new OpenNewProjectRequest(hostWithTransport, createProjectResponse.ProjectId), true);
        }

        /// <summary>
        /// Replaces the stored selection with the message's items and asks for
        /// CanExecuteFailedReasons to be evaluated again.
        /// </summary>
        public void Handle(SelectionChangedClientMessage<ProjectSavePointViewModel> message)
        {
            _selectedSavePoints = message.SelectedItems;
            NotifyCanExecuteChanged();
        }
    }
}
