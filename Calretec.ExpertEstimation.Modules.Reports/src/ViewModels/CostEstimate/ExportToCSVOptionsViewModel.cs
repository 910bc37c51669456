/*
 * Collects the target path and one column option for a CSV export in a popup, leaving the export
 * itself to whoever opened it. Browse fills FilePath from a save dialog preset to the .csv
 * extension. CanExport checks the object's DataAnnotations rules, so Export is allowed only once a
 * path is set. Export marks the popup as completed successfully before closing it, while Cancel
 * closes it without that mark. The Factory delegate supplies the default file name and the report
 * title shown in the dialog.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Windows.Markup;

using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

using Caliburn.Micro;

using User = Calretec.ExpertEstimation.ClientInfrastructure.Alerts.Alert;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate
{
    public class ExportToCSVOptionsViewModel: PopupViewModel
    {
        private readonly string _defaultFileName;
        private readonly string _reportTitle;

        private string _filePath;
        private bool _exportGroupResourceLinesAsSeparateColumns;

        public ExportToCSVOptionsViewModel(IClientEventBroker         clientEventBroker, 
                                           ISecurityProvider          securityProvider,
                                           string                     defaultFileName,
                                           string                     reportTitle): base(clientEventBroker, securityProvider)
        {
            _defaultFileName = defaultFileName;
            _reportTitle     = reportTitle;

            DisplayName = "Export to CSV";
        }

        protected override void OnViewLoaded(Object view)
        {         
            IsReady = true;
        }

        [Required]
        public string FilePath 
        {
            get => _filePath; 
            set 
            {
                // The comparison is ordinal, so a path that differs only in letter case still
                // counts as a change and raises notification.
                if (String.Equals(_filePath, value, StringComparison.Ordinal))
                    return;

                _filePath = value;

                NotifyOfPropertyChange();
            }
        }

        public Boolean ExportGroupResourceLinesAsSeparateColumns
        {
            get => _exportGroupResourceLinesAsSeparateColumns;
            set
            {
                if (Equals(_exportGroupResourceLinesAsSeparateColumns, value))
                    return;

                _exportGroupResourceLinesAsSeparateColumns = value;

                NotifyOfPropertyChange();
            }
        }

        public void Browse()
        {
            var saveDialog = new ShowSaveFileDialog()
                .WithDefaultExtension(".csv")
                .WithFilter("Comma Separated Values|*{0}".FormatWith(".csv"))
                .WithTitle("Export {0} to CSV".FormatWith(_reportTitle))
                .WithFileName("{0}{1}".FormatWith(_defaultFileName, ".csv"));

            var completionEventArgs = saveDialog.ExecuteAction();
            
            if (completionEventArgs.WasCancelled)
                return;

            if (completionEventArgs.Error != null)
            {
                User.OfError("Export Error", "Encountered and error in the export. {0}".FormatWith(completionEventArgs.Error.Message));

                return;
            }

            // The chosen name is rebuilt with a forced .csv extension: picking "Costs.txt" in
            // folder "D:\Out" yields "D:\Out\Costs.csv".
            FilePath = Path.Combine(saveDialog.FolderPath, Path.GetFileNameWithoutExtension(saveDialog.FileName) + ".csv");

            // CanExport is announced again here so that the Export action's availability follows
            // the new path.
            NotifyOfPropertyChange(nameof(CanExport));
        }

        public IResult Export()
        {
            // The flag is set before closing so the opener can tell a confirmed export from a
            // popup that was cancelled or closed.
            CompletedSuccessfully = true;

            return Close.Screen(this);
        }

        public void Cancel() => TryClose(false);

        [DependsOn(nameof(FilePath))]
        public Boolean CanExport => Validator.TryValidateObject(this, new ValidationContext(this), null, true);

        public delegate ExportToCSVOptionsViewModel Factory(string defaultFileName, string reportTitle);
    }
}
