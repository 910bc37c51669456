/*
 * Ribbon command, also bound to Ctrl+Delete, that deletes the SavePoints selected in the grid
 * after the user confirms in a modal dialog. Handle stores each new selection and refreshes
 * can-execute state, and OnExecute reads that stored array. When the dialog asks for an export
 * first, ExportProject checks the export privilege, asks for a target file, calls the export
 * service and writes the returned data. Any failure there cancels the removal, so SavePoints are
 * deleted only after an export has succeeded or when none was requested. Deletion is a single
 * request carrying the distinct ids.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;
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
    /// The attributes place the command at position 1 of the SavePoints actions group, before the
    /// create-project command at 2, require the remove privilege and bind Ctrl+Delete as a
    /// shortcut.
    /// </summary>
    [ExecutesInBackground("Removing Project SavePoints...")]
    [RibbonGroup(RibbonGroup.Project_SavePoints_Actions, 1)]
    [RibbonKeyTip("RE")]
    [RibbonOwnerViewId("907EDEAC-11D8-47BB-90C0-649A44B1BA0B")]
    [RibbonToolTip("Removes the selected Project SavePoints.")]
    [RibbonCaption("Remove Project SavePoint")]
    [Privilege(typeof(RemoveProjectSavePointPrivilege))]
    [RibbonGlyph("RemoveProjectSavePoint", IconSize.Size14)]
    [Shortcut(ModifierKeys.Control, Key.Delete)]
    public class RemoveProjectSavePointAction : LockedAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<ProjectSavePointViewModel>>
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly RemoveProjectSavePointsViewModel.Factory _removeProjectSavePointsFactory;
        private readonly IProjectSavePointsCommandService _projectSavePointsCommandService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly ICurrentUser _currentUser;
        /// <summary>
        /// Null until the first selection message arrives; any number of rows is accepted.
        /// </summary>
        private ProjectSavePointViewModel[] _selectedSavePoints;

        public RemoveProjectSavePointAction([NotNull] ISecurityProvider securityProvider,
            [NotNull] IProductEditionProvider productEditionProvider,
            [NotNull] IModalDialogProvider modalDialogProvider,
            [NotNull] RemoveProjectSavePointsViewModel.Factory removeProjectSavePointsFactory,
            [NotNull] IProjectSavePointsCommandService projectSavePointsCommandService,
            [NotNull] ICurrentProjectInformationProvider currentProjectInformationProvider,
            [NotNull] IProjectManagementCommandService projectManagementCommandService,
            [NotNull] ICurrentUser currentUser)
            : base(securityProvider, productEditionProvider)
        {
            _modalDialogProvider = modalDialogProvider;
            _removeProjectSavePointsFactory = removeProjectSavePointsFactory;
            _projectSavePointsCommandService = projectSavePointsCommandService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _projectManagementCommandService = projectManagementCommandService;
            _currentUser = currentUser;
        }

        /// <summary>
        /// Adds only the empty-selection reason to the base reasons, because several SavePoints may
        /// be removed at once.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (_selectedSavePoints.IsNullOrEmpty())
                    yield return Properties.Resources.NoItemSelectedErrorMessage;
            }
        }

        public override void OnExecute()
        {
            // Repeats the empty-selection check so that no dialog is shown and no request is sent
            // when nothing is selected.
            if (_selectedSavePoints.IsNullOrEmpty())
                return;

            // The dialog view model comes from the injected factory on each execution and is read
            // after the dialog closes for its export option.
            var viewModel = _removeProjectSavePointsFactory();
            List<Guid> idsToRemove;

            // Only an explicit true goes on to removal. A false or null dialog result cancels.
            bool? result = _modalDialogProvider.ShowModal(viewModel);
            if (result != true)
                return;

            // ExportProject runs only when the export option is set, and a false return from it
            // stops the removal with nothing deleted.
            if (viewModel.ExportProjectBeforeRemovingSavePoint && !ExportProject())
            {
                return;
            }

            // Distinct drops repeated ids; example: rows with ids A, B, A give the list A, B.
            idsToRemove = _selectedSavePoints.Select(sp => sp.Id).Distinct().ToList();
            _projectSavePointsCommandService.DeleteProjectSavePoints(
                new DeleteProjectSavePointsRequest { IdsToRemove = idsToRemove });
        }

        /// <summary>
        /// Returns true only after the export file has been written; each early exit raises its own
        /// alert and returns false, which OnExecute treats as cancel.
        /// </summary>
        private bool ExportProject()
        {
            if (!SecurityProvider.HasAccessForCurrentProject<CanExportProjectsPrivilege>())
            {
                Alert.OfWarning("Remove cancelled", "You do not have permission to export this project.");
                return false;
            }

            // The project name, cleaned for use in a file name, becomes the suggested file name
            // and part of the busy text.
            var filename = _currentProjectInformationProvider.ProjectName.CleanForFileName();
            var projectId = _currentProjectInformationProvider.ProjectId;

            var saveFileDialog = Show.SaveFileDialog()
                .WithFilter("Expert Estimation Projects|*.ee4")
                .WithTitle("Export project with Project SavePoints")
                .WithDefaultExtension(".ee4")
                .WithFileName(filename);

            // Executes the dialog result with a new coroutine context; the check below then treats
            // an empty or whitespace FolderPath as an invalid target and cancels.
            saveFileDialog.ExecuteAction(new CoroutineExecutionContext());

            if (saveFileDialog.FolderPath.IsNullOrWhiteSpace())
            {
                Alert.OfWarning("Remove cancelled", "The selected path for the export is invalid.");
                return false;
            }

            using (new Busy($"Exporting {filename}"))
            {
                try
                {
                    // Requests an export of the current project for the current user with
                    // attachments and Project SavePoints; ExportId is sent as false, as given.
                    var exportProjectRequest = new ExportProjectRequest
                    {
                        Id = projectId,
                        UserId = _currentUser.UserId,
                        ExportId = false,
                        WithAttachments = true,
                        WithProjectSavePoints = true
                    };

                    var exportProjectResponse = _projectManagementCommandService.ExportProject(
                        exportProjectRequest);

                    // A service failure is logged and shown with the same CRLF-joined messages,
                    // then returns false before any file is written.
                    if (!exportProjectResponse.Success)
                    {
                        Serilog.Log.Error("[RPSPA] - ExportProject - file Export error: {errorMessage}",
                                            string.Join("\r\n", exportProjectResponse.ErrorMessages.Select(m => m.ErrorMessage)));
                        Alert.OfError("Failed to Export Project",
                                      string.Join("\r\n", exportProjectResponse.ErrorMessages.Select(m => m.ErrorMessage)));

                        return false;
                    }

                    // Writes the returned data to the file name chosen in the dialog; an exception
                    // here or in the service call is caught below.
                    exportProjectResponse.Data.WriteToNewFile(saveFileDialog.FileName);
                }
                catch (Exception e)
                {
                    // The exception is logged with its details while the user sees only a general
                    // warning, and returning false cancels the removal.
                    Serilog.Log.Error(e, "[RPSPA] - ExportProject  Error during SavePoint Removal");
                    Alert.OfWarning("Remove cancelled", "An error occurred during the export of the project.");
                    return false;
                }
            }

            return true;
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
