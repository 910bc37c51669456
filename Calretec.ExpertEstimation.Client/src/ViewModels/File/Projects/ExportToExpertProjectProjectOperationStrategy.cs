/*
 * Runs the "export to Expert Project" operation for the focused project. It first checks that the
 * project exists and passes the access check. It then shows the options dialog and blocks the
 * export if a chosen code set or cash-flow scenario has a scheduled calculation pending. Next it
 * asks for a target file, calls the project management service in a busy-indicator task and writes
 * the returned bytes out as UTF-8 XML. Every step returns false at the first failure or cancel,
 * and the access payload from the check is carried into the export request.
 */
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using System;
using System.IO;
using System.Text;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
	/// <summary>
	/// Shared services such as AccessCheck, ModalDialogProvider and ProjectManagementCommandService
	/// come from the base class; only the dialog factory and the query service are kept here.
	/// </summary>
	public class ExportToExpertProjectProjectOperationStrategy : ProjectOperationStrategyBase
	{
		public ExportToExpertProjectProjectOperationStrategy(
			IProjectQueryService projectQueryService,
			ExportToExpertProjectViewModel.Factory exportToExpertProjectViewModelFactory,
			IProjectsProvider projectsProvider,
			IClientEventBroker clientEventBroker,
			IProjectAccessCheck accessCheck,
			IModalDialogProvider modalDialogProvider,
			IProjectManagementCommandService projectManagementCommandService,
			ISecurityProvider securityProvider,
			ICurrentUser currentUser,
			ExportAdditionalDataQueryViewModel.Factory exportAdditionalDataQueryViewModelFactory)
			: base(projectsProvider, clientEventBroker, accessCheck, modalDialogProvider, projectManagementCommandService, currentUser, exportAdditionalDataQueryViewModelFactory, securityProvider)
		{
			_exportToExpertProjectViewModelFactory = exportToExpertProjectViewModelFactory;
			_projectQueryService = projectQueryService;
		}

		protected override bool ExecuteInternal(IProjectOperationContext context)
		{
			var projectId = context.FocusedProject.Id;

			// Stop before any dialog or server call if the base check reports the project missing.
			if (!CheckProjectExists(projectId))
				return false;

			// do the access check and get the payload - stop if it fails
			AccessCheckResponseModel accessCheckResponse;
			// The out payload is needed later by the export request inside the task, so this check
			// must run first.
			if (!AccessCheck.TryAccessCheck(projectId, true, out accessCheckResponse, skipOnAllowReadOnly: true))
				return false;

			var exportToExpertProjectViewModel = _exportToExpertProjectViewModelFactory.Invoke(projectId);

			var result = ModalDialogProvider.ShowModal(exportToExpertProjectViewModel);

			if (result == false)
				return false;

			// A null selection means no code set was chosen, so there is nothing to check for a
			// pending code allocation.
			if (exportToExpertProjectViewModel.SelectedCodeSetId.HasValue)
			{
				// A scheduled code-allocation calculation for this project and code set blocks the
				// export with an error alert.
				if (_projectQueryService.HasScheduledCalculation(new HasScheduledCalculationsRequest
					{
						ProjectId = projectId,
						CalculationType = ScheduledCalculationType.CodeAllocation,
						Id = exportToExpertProjectViewModel.SelectedCodeSetId.Value
					}).Result)
				{
					Alert.OfError("Unable to Export", "The selected project cannot be exported because it has a pending Code Set calculation.");
					return false;
				}
			}

			// The scenario id starts as the project's active scenario (set by the dialog) and is
			// checked the same way against pending cash-flow calculations.
			if (exportToExpertProjectViewModel.SelectedCashFlowScenarioId.HasValue)
			{
				if (_projectQueryService.HasScheduledCalculation(new HasScheduledCalculationsRequest
					{
						ProjectId = projectId,
						CalculationType = ScheduledCalculationType.CashFlow,
						Id = exportToExpertProjectViewModel.SelectedCashFlowScenarioId.Value
					}).Result)
				{
					Alert.OfError("Unable to Export", "The selected project cannot be exported because it has a pending Cash Flow calculation.");
					return false;
				}
			}

			// prompt user to select a file to write to

			var dlg = Infrastructure.Results
				.Show.SaveFileDialog()
				.WithDefaultExtension(".xml")
				.WithFilter("Expert Project Files|*{0}".FormatWith(".xml"))
				.WithTitle("Export {0} to Expert Project".FormatWith(context.FocusedProject.Name))
				.WithFileName(context.FocusedProject.Name.CleanForFileName('_') + ".xml");

			// The save dialog runs synchronously through a fresh coroutine context; cancelling
			// ends the operation before the server is called.
			if (dlg.ExecuteAction(new Caliburn.Micro.CoroutineExecutionContext()).WasCancelled)
				return false;

			// The service call and the file write both run inside the task. The path is rebuilt
			// from the chosen folder plus the file name without its extension plus ".xml", so
			// "Plan.txt" picked in C:\Out is written as C:\Out\Plan.xml. Any exception is reported
			// on the UI thread by the Catch handler.
			var exportTask = AsyncTask
				.For(() =>
				{
					var response =
						ProjectManagementCommandService.ExportToExpertProject(new ExportToExpertProjectRequest
						{
							ProjectId = projectId,
							CodeSetId = exportToExpertProjectViewModel.SelectedCodeSetId,
							CashFlowScenarioId = exportToExpertProjectViewModel.SelectedCashFlowScenarioId,
							ConvertOtherResourceToType = exportToExpertProjectViewModel.ConvertOtherResourcesToType,
							AccessPayLoad = accessCheckResponse.AccessPayload,
							ApplyGST = exportToExpertProjectViewModel.ApplyGst,
							IncludeGSTInSellingRates = exportToExpertProjectViewModel.IncludeGstInSellingRates
						});

					// write the export file
					System.IO.File.WriteAllText(Path.Combine(dlg.FolderPath, Path.GetFileNameWithoutExtension(dlg.FileName) + ".xml"), Encoding.UTF8.GetString(response.ExportData));
				}, false)
				.WithBusyMessage("Writing Export File...")
				.Catch(ex => UIThread.Execute(() => Alert.OfError("Export Failed", string.Format("An error occurred during export.\r\n{0}", ex))));

			// A failed task has already shown its error alert through Catch, so this only returns
			// false without a second message.
			var exportResult = exportTask.ExecuteAction(new Caliburn.Micro.CoroutineExecutionContext());
			if (exportResult.WasCancelled || exportResult.Error != null)
				return false;

			Alert.OfSuccess("Export Complete", "The project was exported successfully.");

			return true;
		}

		public override ProjectOperationType OperationType => ProjectOperationType.ExportToExpertProject;
		/// <summary>
		/// Single selection is why the code above reads only context.FocusedProject.
		/// </summary>
		public override ProjectSelectionType ProjectSelectionType => ProjectSelectionType.Single;
		private readonly ExportToExpertProjectViewModel.Factory _exportToExpertProjectViewModelFactory;
		private readonly IProjectQueryService _projectQueryService;
	}
}
