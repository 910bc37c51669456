/*
 * Carries out the export operation for a project operation context. It deduplicates the projects
 * and stops with an alert when the user may export none of them. Otherwise it runs the base
 * class's export-requirements prompt, then takes the folder from the context or from a folder
 * browser. If files with the projects' cleaned names already exist, an overwrite query from the
 * injected factory is shown. Each permitted project is then exported with the attachment and save
 * point choices read from the context variables. Refusals, failed exports and exceptions are
 * gathered for one result message, and any of them, like a cancelled prompt, makes the method
 * return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies
{
    /// <summary>
    /// Exports the selected projects (or the focused one) to .ee4 files in one folder: asks which
    /// extra data goes with them, the folder (unless the context names one), and whether files of
    /// the same names may be overwritten; then exports each project the user may export and shows
    /// one result alert. Returns true only when every project was exported.
    /// </summary>
    public class ExportProjectOperationStrategy : ProjectOperationStrategyBase
    {
        private readonly ExportQueryViewModel.Factory _exportQueryViewModelFactory;

        public ExportProjectOperationStrategy(IProjectsProvider projectsProvider,
                                              IClientEventBroker clientEventBroker,
                                              IProjectAccessCheck accessCheck,
                                              IModalDialogProvider modalDialogProvider,
                                              IProjectManagementCommandService projectManagementCommandService,
                                              ICurrentUser currentUser,
                                              ExportAdditionalDataQueryViewModel.Factory exportAdditionalDataQueryViewModelFactory,
                                              ISecurityProvider securityProvider,
                                              ExportQueryViewModel.Factory exportQueryViewModelFactory)
            : base(projectsProvider, clientEventBroker, accessCheck, modalDialogProvider, projectManagementCommandService, currentUser, exportAdditionalDataQueryViewModelFactory, securityProvider)
        {
            _exportQueryViewModelFactory = exportQueryViewModelFactory;
        }

        public override ProjectOperationType OperationType => ProjectOperationType.Export;

        public override ProjectSelectionType ProjectSelectionType => ProjectSelectionType.Single | ProjectSelectionType.Multiple;

        protected override bool ExecuteInternal(IProjectOperationContext context)
        {
            // With no selection, the focused project alone is exported. Duplicates by id are
            // dropped, so each project is exported and reported once.
            var projects = (context.SelectedProjects.IsNullOrEmpty() ? new[] { context.FocusedProject } : context.SelectedProjects)
                .GroupBy(p => p.Id)
                .Select(g => g.First())
                .ToArray();

            // Refused projects are kept to be reported later rather than stopping the export,
            // unless every project is refused.
            var refused = projects.Where(p => !SecurityProvider.HasAccessAtNode<CanExportProjectsPrivilege>(p.Id, false)).ToArray();
            if (refused.Length == projects.Length)
            {
                // The ending follows the count: one project gives "project.", two or more give
                // "projects.".
                Alert.OfError("Export Failed", "You do not have permission to export the selected project" + (projects.Length > 1 ? "s." : "."));
                return false;
            }

            // The base class's prompt runs before the folder is chosen; false from it ends the
            // export before any project is exported.
            if (!PromptExportRequirementsAndContinue(context))
            {
                return false;
            }

            // A path already in the context skips the folder browser. A path chosen here is stored
            // in the context object, which later steps read from the same context.
            if (string.IsNullOrWhiteSpace(context.ExportPath))
            {
                var folderDialog = new ShowFolderBrowserDialog().WithDescription("Select the folder to export to");
                // The dialog runs synchronously with a fresh coroutine context; cancelling it ends
                // the export.
                if (folderDialog.ExecuteAction(new CoroutineExecutionContext()).WasCancelled)
                {
                    return false;
                }

                context.ExportPath = folderDialog.FolderPath;
            }

            var exported = projects.Except(refused).ToArray();
            // Only permitted projects are checked. Cleaned names that differ only in case collapse
            // to one entry and are checked once.
            var fileNames = exported.Select(p => p.Name.CleanForFileName('_')).Distinct(StringComparer.OrdinalIgnoreCase);
            // Only names the check reports as present (value true) are passed to the overwrite
            // query.
            var existing = ValidateProjectExistenceInDirectory(fileNames, context.ExportPath).Where(p => p.Value).Select(p => p.Key).ToArray();
            if (existing.Any())
            {
                var query = _exportQueryViewModelFactory(existing);
                // The export goes on only when the query closed as successful. A false dialog
                // result or a close without success stops it.
                if (ModalDialogProvider.ShowModal(query) == false || !query.CompletedSuccessfully)
                {
                    return false;
                }
            }

            // Choices absent from the context count as false.
            var withAttachments = context.GetVariableValue(ProjectOperationVariables.ExportAttachments) ?? false;
            var withSavePoints = context.GetVariableValue(ProjectOperationVariables.ExportProjectSavePoints) ?? false;
            var successful = new List<string>();
            // The failure list starts with the refused projects, keyed by name. A later project of
            // the same name replaces that entry instead of adding one.
            var failed = refused.ToDictionary(p => p.Name, p => "You do not have permission to export this project.");
            foreach (var project in exported)
            {
                try
                {
                    if (ExportProjectToDirectory(new KeyValuePair<Guid, string>(project.Id, project.Name), context.ExportPath, withAttachments, withSavePoints, out var failedMessage))
                    {
                        successful.Add(project.Name);
                    }
                    else
                    {
                        failed[project.Name] = failedMessage;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from one project is recorded as that project's failure, and the
                    // loop moves on to the next project.
                    failed[project.Name] = ex.Message;
                }
            }

            DisplayExportResultMessage(successful, failed);
            // Any refused project keeps failed non-empty, so a partial export returns false even
            // when every permitted project was written.
            return failed.Count == 0;
        }
    }
}
