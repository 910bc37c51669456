/*
 * Ribbon button on the Code Set Resources report view that exports the report to a CSV file. It
 * publishes a CodeSetResourcesReportDtoClientRequest, which the report view model fills with its
 * current data and options. It then asks the user for a save location. The data and options go to
 * the report query service, which returns the CSV as bytes. Those bytes are decoded as UTF-8 and
 * written to the chosen folder under a .csv name. Each way out reports through an alert, except a
 * missing report or a cancelled dialog, which end silently.
 */
using System.IO;
using System.Text;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Events.Requests;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Dtos.Reports.Query;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource.Actions;

/// <summary>
/// This id is the same as the ViewId on CodeSetResourcesReportViewModel, which ties the button to
/// that report view.
/// </summary>
[RibbonOwnerViewId("66519509-324B-4916-9F1E-77B4FDAA5AE0")]
[RibbonGroup(RibbonGroup.Export, 2)]
[RibbonCaption("CSV Export")]
[RibbonGlyph("ExportDocument", IconSize.Size14)]
[RibbonKeyTip("E")]
[RibbonToolTip("Export the current report view to a CSV file.")]
[ExecutesInBackground("Exporting report...", AllowInteraction = false)]

public class ExportToCsvAction : DirectActionBase, IButtonAction
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IReportQueryService _reportQueryService;

    public ExportToCsvAction(
        IClientEventBroker clientEventBroker,
        IReportQueryService reportQueryService,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) :
        base(securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
        _reportQueryService = reportQueryService;
    }

    /// <summary>
    /// The steps must stay in this order: fetch the data, pick the file, build the CSV, then write
    /// it. This way no server call is made when the user cancels.
    /// </summary>
    public override void OnExecute()
    {
        // Get report data at the last minute incase the report has just been refreshed
        var request = new CodeSetResourcesReportDtoClientRequest(LockScope);
        // The request object carries the answer back; its handler sets ReportData, options, title
        // and default file name on it.
        _clientEventBroker.PublishClientRequest(request, true);
        // If no handler filled in the data, the export stops without any alert.
        if (request.ReportData == null) return;

        var saveFileDialog = new ShowSaveFileDialog()
            .WithDefaultExtension(".csv")
            .WithFilter("Comma Separated Values|*{0}".FormatWith(".csv"))
            .WithTitle($"Export {request.ReportTitle} to CSV")
            .WithFileName($"{request.DefaultFileName}{".csv"}");

        var saveResult = saveFileDialog.ExecuteAction(null);
        // Cancelling is a normal exit and shows no message.
        if (saveResult.WasCancelled) return;

        if (saveResult.Error != null)
        {
            Alert.OfError("Export Error", $"Encountered and error in the export. {saveResult.Error.Message}");
            return;
        }

        // The current resource-type options go along with the data, so the server can apply the
        // same filtering.
        var requestService = new ExportCodeSetResourcesReportAsCsvRequest
        {
            CodeSetResourcesReport = request.ReportData,
            CodeSetResourcesReportOptions = request.ReportOptions,
        };
        var responseService = _reportQueryService.ExportCodeSetResourcesReportAsCsv(requestService);
        // A null response and a response without bytes are both treated as a failed export.
        if (responseService?.ReportData == null)
        {
            Alert.OfError("Export Failed", "Could not export report.");
            return;
        }

        // The chosen name loses its extension and gets .csv added back, so "Report.txt" becomes
        // "Report.csv" in the same folder. File.WriteAllText replaces any existing file and writes
        // the decoded text as UTF-8.
        File.WriteAllText(Path.Combine(saveFileDialog.FolderPath, Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + ".csv"), Encoding.UTF8.GetString(responseService.ReportData));

        Alert.OfSuccess("Export Complete", $"The report was exported successfully.");
    }
}
