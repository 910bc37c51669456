/*
 * Works in two steps. Browse sets ExportFolder from a folder browser, and the setter re-evaluates
 * CanExport. Export re-checks the folder and reads the comparison. It then writes one .xlsx per
 * subcontractor that is not self-performing, passing the exporter's rows for that subcontractor
 * along with the project name and description. The dialog closes with true after the last file; an
 * unusable folder or a missing comparison writes nothing and leaves it open.
 */
using System;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails
{
    /// <summary>
    /// Exports a request-for-quote workbook for every quoting (not self-performing) subcontractor of
    /// a comparison into a chosen folder, one file per subcontractor named after the comparison and
    /// the subcontractor.
    /// </summary>
    public class SelectExportFolderViewModel : PopupViewModel
    {
        private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;
        private readonly ISubcontractorRfqExporter _subcontractorRfqExporter;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly Guid _subcontractorComparisonId;
        /// <summary>
        /// Starts empty, so CanExport is false until a folder is chosen.
        /// </summary>
        private string _exportFolder = string.Empty;

        public SelectExportFolderViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorComparisonProvider subcontractorComparisonProvider, ISubcontractorRfqExporter subcontractorRfqExporter,
            ICurrentProjectInformationProvider currentProjectInformationProvider, Guid subcontractorComparisonId)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorComparisonProvider = subcontractorComparisonProvider;
            _subcontractorRfqExporter = subcontractorRfqExporter;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _subcontractorComparisonId = subcontractorComparisonId;
            DisplayName = "Export Requests for Quote";
        }

        public string ExportFolder
        {
            get => _exportFolder;
            set
            {
                _exportFolder = value;
                NotifyOfPropertyChange(nameof(ExportFolder));
                NotifyOfPropertyChange(nameof(CanExport));
            }
        }

        /// <summary>
        /// Directory.Exists checks the disk on every read, not just when the folder is set.
        /// </summary>
        public bool CanExport => !string.IsNullOrWhiteSpace(ExportFolder) && Directory.Exists(ExportFolder);

        public void Browse()
        {
            var dialog = new ShowFolderBrowserDialog().WithDescription("Select the folder to export the requests for quote to");
            // Runs the folder browser result at once with a new CoroutineExecutionContext.
            // Cancelling leaves the previous folder in place.
            if (!dialog.ExecuteAction(new Caliburn.Micro.CoroutineExecutionContext()).WasCancelled)
            {
                ExportFolder = dialog.FolderPath;
            }
        }

        public void Export()
        {
            // The guard is repeated here, so calling Export directly with a bad folder does
            // nothing.
            if (!CanExport || !_subcontractorComparisonProvider.TryGetComparison(_subcontractorComparisonId, out var comparison))
            {
                return;
            }

            foreach (var subcontractor in comparison.Subcontractors.Where(s => !s.IsSelfPerformingSubcontractor))
            {
                var rows = _subcontractorRfqExporter.GetExportRowsForSubcontractor(comparison, subcontractor, true);
                // Example: comparison "Roofing" and subcontractor "Sub A" give "Roofing - Sub A",
                // cleaned with '_' as the replacement character, plus ".xlsx". Two subcontractors
                // with the same name produce the same file name.
                var fileName = $"{comparison.Name} - {subcontractor.Name}".CleanForFileName('_') + ".xlsx";
                _subcontractorRfqExporter.GenerateRfqXlsx(rows, Path.Combine(ExportFolder, fileName),
                    _currentProjectInformationProvider.ProjectName, _currentProjectInformationProvider.Description);
            }

            // If a write throws partway through the loop, the files already written stay on disk
            // and the dialog stays open.
            TryClose(true);
        }

        public void Cancel() => TryClose(false);
    }
}
