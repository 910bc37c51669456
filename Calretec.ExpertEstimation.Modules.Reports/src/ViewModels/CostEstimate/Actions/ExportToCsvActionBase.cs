/*
 * Exports the current cost estimate report to a CSV file in response to a ribbon button. OnExecute
 * first publishes a CostScheduleEstimateReportDtoClientRequest through the client event broker,
 * and the open report's view model answers it by filling in the report data, options, title and
 * default file name. The request's title and default file name seed an options dialog. If the user
 * confirms, the data, the options and the dialog's column choice go to the report query service to
 * build the CSV. The returned bytes are written to the chosen path, followed by a success alert.
 */
using System.IO;
using System.Text;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Events.Requests;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.Actions
{
    [RibbonCaption("CSV Export")]
    [RibbonKeyTip("E")]
    [RibbonToolTip("Export the current report view to a CSV file.")]
    [RibbonGlyph("ExportDocument", IconSize.Large16x16)]
    [ExecutesInBackground("Exporting report...", AllowInteraction = false)]
    public abstract class ExportToCsvActionBase : DirectActionBase, IButtonAction
    {
        /// <summary>
        /// The broker asks whichever report view handles the request for its current data; the
        /// action holds no report state of its own.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IReportQueryService _reportQueryService;
        private readonly ExportToCSVOptionsViewModel.Factory _exportToCsvOptionsViewModelFactory;
        private readonly IModalDialogProvider _modalDialogProvider;


        protected ExportToCsvActionBase(IClientEventBroker clientEventBroker,
            IReportQueryService reportQueryService,
            IProductEditionProvider productEditionProvider,
            ISecurityProvider securityProvider,
            ExportToCSVOptionsViewModel.Factory exportToCsvOptionsViewModelFactory,
            IModalDialogProvider modalDialogProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
            _reportQueryService = reportQueryService;
            _exportToCsvOptionsViewModelFactory = exportToCsvOptionsViewModelFactory;
            _modalDialogProvider = modalDialogProvider;
        }

        public override void OnExecute()
        {
            var getReportRequest = new CostScheduleEstimateReportDtoClientRequest(LockScope);

            _clientEventBroker.PublishClientRequest(getReportRequest, true);

            // ReportData stays null when no handler fills it in or the report's DTO is null, so
            // the action stops silently without showing a dialog.
            if (getReportRequest.ReportData == null)
            {
                return;
            }

            var exportViewModel = _exportToCsvOptionsViewModelFactory.Invoke(getReportRequest.DefaultFileName, getReportRequest.ReportTitle);

            // Only an explicit true result runs the export; cancelling or closing the dialog
            // writes nothing.
            if (_modalDialogProvider.ShowModal(exportViewModel) == true)
            {
                // The CSV is built by the query service from the report data and options captured
                // above, not from what is drawn on screen; the dialog adds only the choice of
                // whether grouped resource lines become separate columns.
                var csvExportResult = _reportQueryService.ExportCostScheduleEstimateReportAsCsv(
                    new ExportCostScheduleEstimateReportAsCsvRequest()
                    {
                        CostEstimatesReport = getReportRequest.ReportData,
                        CostEstimateReportOptions = getReportRequest.ReportOption,
                        ExportGroupResourceLinesAsSeparateColumns = exportViewModel.ExportGroupResourceLinesAsSeparateColumns,
                    });
                
                // The service returns bytes, which are decoded as UTF-8 text and then written to
                // the path chosen in the dialog, replacing any existing file there.
                File.WriteAllText(exportViewModel.FilePath, Encoding.UTF8.GetString(csvExportResult.ReportData));
                Alert.OfSuccess("Export Complete", "The report was exported successfully.");
            }
        }
    }
}
