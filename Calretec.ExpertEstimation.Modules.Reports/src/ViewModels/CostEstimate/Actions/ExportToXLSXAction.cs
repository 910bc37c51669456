/*
 * Exports the current direct cost estimate report to an XLSX file from a ribbon button. OnExecute
 * asks other parts of the client for the report model through a client request. It then lets the
 * user pick a target file, passes the model and its options view model to the export service, and
 * reports the outcome with an alert. Availability comes from a user option that is read only in
 * the constructor.
 */
using System.Diagnostics;
using System.IO;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Events.Requests;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.Actions
{
	[ExecutesInBackground("Exporting report...", AllowInteraction = false)]
	[RibbonToolTip("Export the current report view to a XLSX file.")]
	[RibbonCaption("XLSX Export")]
	[RibbonGlyph("tables", IconSize.SixteenByFourteen)]
	[RibbonKeyTip("X")]
	public abstract class ExportToXLSXAction : DirectActionBase, IButtonAction
	{
		private readonly IClientEventBroker _clientEventBroker;
		private readonly IDirectCostEstimatesReportXLSXExportService _exportService;
		private readonly IUserSettingsProvider _userSettingsProvider;

		protected ExportToXLSXAction(IClientEventBroker clientEventBroker,
			IDirectCostEstimatesReportXLSXExportService exportService,
			IProductEditionProvider productEditionProvider,
			ISecurityProvider securityProvider,
			IUserSettingsProvider userSettingsProvider)
			: base(securityProvider, productEditionProvider)
		{
			_clientEventBroker = clientEventBroker;
			_exportService = exportService;
			_userSettingsProvider = userSettingsProvider;

			// A missing options object, report options section or setting gives false here, and
			// because it is read only once, later changes to the setting are not picked up by this
			// instance.
			var enableExperimentReportExport = _userSettingsProvider.GetSetting<ClientInfrastructure.Models.Options.OptionsModel>(m => m.Options)?
				.ReportOptions?.EnableExperimentReportExport;
			SetOverrideIsAvailable(enableExperimentReportExport ?? false);
		}

		public override void OnExecute()
		{
			// The request is filled in by whichever handler answers it; if none supplies a model,
			// the action stops silently without showing a dialog.
			var request = new CostScheduleEstimateReportModelClientRequest(LockScope);
			_clientEventBroker.PublishClientRequest(request, true);

			if (request.Model == null)
			{
				return;
			}

			var showSaveFileDialog = new ShowSaveFileDialog()
				.WithDefaultExtension(".xlsx")
				.WithFilter("XLSX|*{0}".FormatWith(".xlsx"))
				.WithTitle("Export {0} to XLSX".FormatWith(request.OptionsViewModel.ReportOptionsModel.ReportTitle))
				.WithFileName("{0}{1}".FormatWith("Direct Cost Estimate", ".xlsx"));

			var result = showSaveFileDialog.ExecuteAction();
			if (result.WasCancelled)
			{
				return;
			}

			if (result.Error != null)
			{
				Alert.OfError("Export Error", "Encountered an error in the export. {0}".FormatWith(result.Error.Message));
				return;
			}

			// The chosen name is always given the .xlsx extension, so "Costs.csv" picked in a
			// folder becomes "Costs.xlsx" in that folder.
			string fullFilePath = Path.Combine(showSaveFileDialog.FolderPath, Path.GetFileNameWithoutExtension(showSaveFileDialog.FileName) + ".xlsx");

			// The service signals failure through its boolean result, and the report title from
			// the options model is passed along with the model.
			if (!_exportService.Export(request.Model, request.OptionsViewModel, request.OptionsViewModel.ReportOptionsModel.ReportTitle, fullFilePath))
			{
				Alert.OfError("Export Error", "The report could not be exported to {0}.".FormatWith(fullFilePath));
				return;
			}

			Alert.OfSuccess("Export Complete", "The report was exported successfully.");
			// The success alert is shown before the exported file's path is handed to
			// Process.Start.
			Process.Start(fullFilePath);
		}
	}
}
