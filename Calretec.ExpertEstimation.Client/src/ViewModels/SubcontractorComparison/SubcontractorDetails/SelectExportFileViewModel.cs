/*
 * Collects a target file path and a headings option, then writes one subcontractor's
 * request-for-quote rows for one comparison to an Excel workbook. Browse fills ExportFile from a
 * save dialog. Export asks the exporter for the rows, passes them with the current project's name
 * and description to the workbook generator, and closes the popup with a true result.
 */
using Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails
{
    /// <summary>
    /// Exports one subcontractor's request-for-quote workbook (its items, with or without the
    /// schedule's heading rows) to a chosen file.
    /// </summary>
    public class SelectExportFileViewModel : PopupViewModel
    {
        private readonly ISubcontractorRfqExporter _subcontractorRfqExporter;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly SubcontractorComparisonDataModel _comparison;
        private readonly SubcontractorDataModel _subcontractor;
        private string _exportFile = string.Empty;

        public SelectExportFileViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorRfqExporter subcontractorRfqExporter, ICurrentProjectInformationProvider currentProjectInformationProvider,
            SubcontractorComparisonDataModel comparison, SubcontractorDataModel subcontractor)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorRfqExporter = subcontractorRfqExporter;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _comparison = comparison;
            _subcontractor = subcontractor;
            DisplayName = "Export Request for Quote";
        }

        public string ExportFile
        {
            get => _exportFile;
            set
            {
                _exportFile = value;
                NotifyOfPropertyChange(nameof(ExportFile));
                // CanExport is derived from ExportFile, so its change is announced here as well;
                // otherwise a bound Export button would not re-evaluate.
                NotifyOfPropertyChange(nameof(CanExport));
            }
        }

        public bool IncludeHeadings { get; set; } = true;

        /// <summary>
        /// An empty or whitespace-only path disables export.
        /// </summary>
        public bool CanExport => !string.IsNullOrWhiteSpace(ExportFile);

        public void Browse()
        {
            // The suggested file name joins the comparison and subcontractor names, for example
            // "Steel - Bidder 1", passes that through CleanForFileName with '_', and then appends
            // ".xlsx".
            var dialog = new ShowSaveFileDialog()
                .WithDefaultExtension(".xlsx")
                .WithFilter("Excel Workbooks|*.xlsx")
                .WithTitle("Export request for quote")
                .WithFileName($"{_comparison.Name} - {_subcontractor.Name}".CleanForFileName('_') + ".xlsx");
            // A cancelled dialog leaves any earlier path in place.
            if (!dialog.ExecuteAction().WasCancelled)
            {
                ExportFile = dialog.FileName;
            }
        }

        public void Export()
        {
            // Guards calls made while no path is set, since CanExport only reaches bound controls.
            if (!CanExport)
            {
                return;
            }

            // IncludeHeadings is read at export time, so its latest value decides whether heading
            // rows are included.
            var rows = _subcontractorRfqExporter.GetExportRowsForSubcontractor(_comparison, _subcontractor, IncludeHeadings);
            _subcontractorRfqExporter.GenerateRfqXlsx(rows, ExportFile, _currentProjectInformationProvider.ProjectName,
                _currentProjectInformationProvider.Description);
            // The popup closes only after generation returns; if generation throws, the popup
            // stays open.
            TryClose(true);
        }

        public void Cancel() => TryClose(false);
    }
}
