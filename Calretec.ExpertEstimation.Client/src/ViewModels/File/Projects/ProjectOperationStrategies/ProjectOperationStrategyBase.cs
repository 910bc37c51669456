/*
 * Base for project operations. Execute runs the subclass's ExecuteInternal only when the context
 * allows project export and has a focused project. The helpers support export: prompting for
 * attachment and save-point options and storing them as context variables, requesting an export
 * from the server for the current user, writing the returned data as a .ee4 file, checking for
 * existing files, and summarising results in one alert. Injected services are exposed as protected
 * properties for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.WebServices;
using System.IO;
using System.IO.Abstractions;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using System.Windows;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies
{
    public abstract class ProjectOperationStrategyBase : IProjectOperationStrategy
    {
        private readonly ExportAdditionalDataQueryViewModel.Factory _exportAdditionalDataQueryViewModelFactory;
        private readonly IProjectsProvider _projectsProvider;

        public abstract ProjectOperationType OperationType { get; }

        public abstract ProjectSelectionType ProjectSelectionType { get; }

        protected IProjectAccessCheck AccessCheck { get; }

        protected IClientEventBroker ClientEventBroker { get; }

        protected ICurrentUser CurrentUser { get; }

        protected IModalDialogProvider ModalDialogProvider { get; }

        protected IProjectManagementCommandService ProjectManagementCommandService { get; }

        protected ISecurityProvider SecurityProvider { get; }

        protected ProjectOperationStrategyBase(IProjectsProvider projectsProvider,
                                               IClientEventBroker clientEventBroker,
                                               IProjectAccessCheck accessCheck,
                                               IModalDialogProvider modalDialogProvider,
                                               IProjectManagementCommandService projectManagementCommandService,
                                               ICurrentUser currentUser,
                                               ExportAdditionalDataQueryViewModel.Factory exportAdditionalDataQueryViewModelFactory,
                                               ISecurityProvider securityProvider)
        {
            _exportAdditionalDataQueryViewModelFactory = exportAdditionalDataQueryViewModelFactory;
            _projectsProvider = projectsProvider;
            AccessCheck = accessCheck;
            ClientEventBroker = clientEventBroker;
            CurrentUser = currentUser;
            ModalDialogProvider = modalDialogProvider;
            ProjectManagementCommandService = projectManagementCommandService;
            SecurityProvider = securityProvider;
        }

        public bool Execute(IProjectOperationContext context)
        {
            // Short-circuits left to right, so ExecuteInternal is never called, and false is
            // returned, when CanExportProjects is false or no project is focused.
            return context.CanExportProjects && context.FocusedProject != null && ExecuteInternal(context);
        }

        protected abstract bool ExecuteInternal(IProjectOperationContext context);

        protected bool CheckProjectExists(Guid projectId)
        {
            // When the project is missing, the user is told and a refresh message is published so
            // the projects list can drop the stale entry.
            if (_projectsProvider.CheckProjectExistsOnCurrentServer(projectId)) return true;

            Show.MessageBox("The selected project no longer exists.", "Open Project", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK);

            ClientEventBroker.PublishClientMessage(new RefreshProjectsListClientMessage());

            return false;
        }

        /// <summary>
        /// Maps each given name to whether folderPath holds that name with its extension replaced
        /// by .ee4. For example, both "Tower" and "Tower.ee4" check folderPath\Tower.ee4. A
        /// repeated name makes Dictionary.Add throw.
        /// </summary>
        protected IDictionary<string, bool> ValidateProjectExistenceInDirectory(IEnumerable<string> exportedFileNames, string folderPath)
        {
            var result = new Dictionary<string, bool>();

            foreach (string exportedFileName in exportedFileNames)
            {
                string filePath = Path.Combine(folderPath, Path.GetFileNameWithoutExtension(exportedFileName) + ".ee4");
                result.Add(exportedFileName, System.IO.File.Exists(filePath));
            }

            return result;
        }

        protected bool ExportProjectToDirectory(KeyValuePair<Guid, string> projectNameByProjectId, string directoryPath, bool includeAttachments, bool includeProjectSavePoints, out string failedMessage)
        {
            // A blank path throws before any server request is made.
            if (string.IsNullOrWhiteSpace(directoryPath))
            {
                throw new ArgumentNullException("Directory for project export can not be null");
            }

            ExportProjectResponse response = CreateProjectExportResponse(projectNameByProjectId.Key, includeAttachments, includeProjectSavePoints);
            // On a server failure, failedMessage holds the CR-LF-joined error messages and nothing
            // is written.
            if (!response.Success)
            {
                failedMessage = string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage));
                return false;
            }

            // The project name is cleaned with '_' as the replacement character before being used
            // as the file name.
            string defaultFilename = projectNameByProjectId.Value.CleanForFileName('_');
            bool success = WriteProjectDataToFile(response, directoryPath, defaultFilename);
            failedMessage = string.Empty;
            return success;
        }

        protected ExportProjectResponse CreateProjectExportResponse(Guid projectId, bool includeAttachments, bool includeProjectSavePoints)
        {
            // The request carries the current user's Id together with the two include flags.
            var request = new ExportProjectRequest
            {
                Id = projectId,
                UserId = CurrentUser.UserId,
                WithAttachments = includeAttachments,
                WithProjectSavePoints = includeProjectSavePoints
            };
            return ProjectManagementCommandService.ExportProject(request);
        }

        protected bool WriteProjectDataToFile(ExportProjectResponse response, string folderLocation, string requestedFilename)
        {
            if (!response.Success)
            {
                return false;
            }

            // The written path is folderLocation, plus the requested name cleaned with '_', plus
            // ".ee4".
            string outputFilePath = Path.Combine(folderLocation, requestedFilename.CleanForFileName('_') + ".ee4");
            response.Data.WriteToNewFile(outputFilePath);

            return true;
        }

        protected string SuffixProjectNameWithTimeStamp(string projectName)
        {
            // Appends local time in the form -yyyy-MM-dd-HHmmss with a 24-hour clock, so "Tower"
            // becomes "Tower-" followed by that stamp.
            return (projectName + String.Format("-{0:yyyy-MM-dd-HHmmss}", DateTime.Now));
        }

        protected void DisplayExportResultMessage(IEnumerable<string> successfulExports, IDictionary<string, string> failedExportMessagesByProjectName)
        {
            // Null and empty collections both count as none.
            bool someSuccessful = !successfulExports.IsNullOrEmpty();
            bool someFailed = !failedExportMessagesByProjectName.IsNullOrEmpty();

            // With nothing succeeded and nothing failed, no alert is shown.
            if (!someSuccessful && !someFailed) return;

            if (someSuccessful && !someFailed)
            {
                // "Projects" is plural only when more than one export succeeded; a single success
                // reads "Project exported successfully."
                string successMessage = "Project" + (successfulExports.Count() > 1 ? "s" : "") + " exported successfully.";
                Alert.OfSuccess("Export Complete", successMessage);
            }
            else if (!someSuccessful)
            {
                // Each failure is listed as "name : message" on its own line.
                string failureMessage = "The export failed due to the following: \n " +
                                        String.Join("\n", failedExportMessagesByProjectName.Select(p => p.Key + " : " + p.Value).ToArray());
                Alert.OfError("Export Failed", failureMessage);
            }
            else
            {
                string finalMessage = "Not all projects could be exported due to the following: \n " +
                                      String.Join("\n", failedExportMessagesByProjectName.Select(p => p.Key + " : " + p.Value).ToArray());
                Alert.OfWarning("Partial Export Performed", finalMessage);
            }
        }

        protected bool PromptExportRequirementsAndContinue(IProjectOperationContext context)
        {
            // Both flags are first set to false, so the variables exist even when this returns
            // early or no input is needed.
            context.SetVariableValue(ProjectOperationVariables.ExportAttachments, false);
            context.SetVariableValue(ProjectOperationVariables.ExportProjectSavePoints, false);

            if (context.SelectedProjects.IsNullOrEmpty()) return false;
            var userInputQueryViewModel = _exportAdditionalDataQueryViewModelFactory(context.SelectedProjects);

            // When the dialog has nothing to ask, export continues with both flags left false.
            if (!userInputQueryViewModel.UserInputRequired)
            {
                return true;
            }

            bool? dialogResult = ModalDialogProvider.ShowModal(userInputQueryViewModel);

            // Cancelling, meaning a false result, or an incomplete dialog stops the operation. A
            // null dialog result passes only if CompletedSuccessfully is true.
            if (dialogResult == false || !userInputQueryViewModel.CompletedSuccessfully) return false;

            context.SetVariableValue(ProjectOperationVariables.ExportAttachments, userInputQueryViewModel.ExportAttachments);
            context.SetVariableValue(ProjectOperationVariables.ExportProjectSavePoints, userInputQueryViewModel.ExportProjectSavePoints);

            return true;
        }
    }
}
