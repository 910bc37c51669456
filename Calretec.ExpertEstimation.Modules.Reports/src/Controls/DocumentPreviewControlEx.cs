/*
 * Routes DevExpress preview exports through a custom path that controls the file's folder and
 * name. Export takes the ExpertEstimationReport from the DataContext. ExportOverride clears or
 * restores the report heading and footer, builds the export options with a file named after the
 * report in a folder short enough to export, and shows the options dialog or file picker. After
 * the base export it stores the chosen folder in CurrentExportPath for the next export. Both
 * dependency properties also raise PropertyChanged, and saving from the preview is disabled.
 */
using System;
using System.ComponentModel;
using System.IO;
using DevExpress.Xpf.Printing;
using System.Runtime.CompilerServices;
using System.Windows;
using DevExpress.Xpf.Printing.PreviewControl;
using DevExpress.XtraPrinting;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Extensions;
using Serilog;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Modules.Reports.Controls
{
    public sealed class DocumentPreviewControlEx : DocumentPreviewControl, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Combined folder and file paths must be strictly shorter than this to be accepted by
        /// GetFullExportFolder.
        /// </summary>
        private const int MaxFilePath = 260;

        /// <summary>
        /// The Documents folder, resolved once per process; it is the first fallback folder and the
        /// source of the drive root used as the last fallback.
        /// </summary>
        private static readonly string _defaultExportDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public static readonly DependencyProperty CurrentExportPathProperty =
            DependencyProperty.Register("CurrentExportPath", typeof(string), typeof(DocumentPreviewControlEx), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty ExportHeadersToExcelProperty =
            DependencyProperty.Register("ExportHeadersToExcel", typeof(bool), typeof(DocumentPreviewControlEx), new PropertyMetadata(false));

        /// <summary>
        /// Folder of the last completed export, read when building the next export file name and
        /// written by SaveExportLocation.
        /// </summary>
        public string CurrentExportPath
        {
            get { return (string) GetValue(CurrentExportPathProperty); }
            set
            {
                // Ordinal comparison, so a change that differs only in letter case still counts as
                // a change and raises PropertyChanged.
                if (string.Equals(CurrentExportPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(CurrentExportPathProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// When false, Excel exports leave out the report heading and footer.
        /// </summary>
        public bool ExportHeadersToExcel
        {
            get { return (bool)GetValue(ExportHeadersToExcelProperty); }
            set
            {
                if (Equals(ExportHeadersToExcel, value))
                {
                    return;
                }

                SetValue(ExportHeadersToExcelProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion Fields

        #region Overrides

        /// <summary>
        /// Always false, so the preview offers no save.
        /// </summary>
        public override bool CanSave()
        {
            return false;
        }

        /// <summary>
        /// Export does nothing when the format is null or the report model is not an
        /// ExpertEstimationReport.
        /// </summary>
        public override void Export(ExportFormat? format)
        {
            if (!(DataContext is IHaveAReportModel reportModelHolder))
            {
                // Check is only necessary for the Cancel button. In the OK button state, we have already verified that
                // the DataContext is set and non-null.
                return;
            }

            var report = reportModelHolder.ReportModel as ExpertEstimationReport;

            if (format == null || report == null)
            {
                return;
            }

            ExportOverride(format.Value, report);
        }

        #endregion Overrides

        /// <summary>
        /// Heading and footer are restored for every non-Excel export so that a cleared state from
        /// an earlier Excel export does not carry over. For example, Xlsx with ExportHeadersToExcel
        /// false clears them, and a following Pdf export restores them.
        /// </summary>
        private void ExportOverride(ExportFormat format, ExpertEstimationReport report)
        {
            if (IsExcelExport(format) && !ExportHeadersToExcel)
            {
                report.ClearHeading();
                report.ClearFooter();
            }
            else
            {
                report.RestoreHeading();
                report.RestoreFooter();
            }

            ExportOptionsViewModel exportOptionsVm = null;
            
            try
            {
                exportOptionsVm = CreateExportOptionsViewModel(format, report);
                // A false result means the user cancelled, so nothing is exported and the folder
                // is not remembered.
                var dialogResult = exportOptionsVm.ShowOptionsBeforeExport ? ShowExportOptionsDialog(exportOptionsVm) : exportOptionsVm.SelectFile();

                if (!dialogResult)
                {
                    return;
                }

                Export(exportOptionsVm);

                // This runs only after Export returns, so a failed export leaves CurrentExportPath
                // unchanged.
                SaveExportLocation(exportOptionsVm);
            }
            catch (Exception ex)
            {
                // The error is logged with the report and file names, then rethrown so the caller
                // still sees the failure.
                Log.Error(ex, $"[DocumentPreviewControlEx] Failed to Export Report {report?.Name} to FileName {exportOptionsVm?.FileName}.");
                throw;
            }
        }

        private ExportOptionsViewModel CreateExportOptionsViewModel(ExportFormat format, ExpertEstimationReport report)
        {
            ExportOptionsViewModel exportOptionsVm;

            try
            {
                // If building from the document's printing system throws PathTooLongException, a
                // fresh PrintingSystemBase is used instead.
                exportOptionsVm = ExportOptionsViewModel.Create(Document.PrintingSystem, format, HiddenExportFormats);
            }
            catch (PathTooLongException)
            {
                exportOptionsVm = ExportOptionsViewModel.Create(new PrintingSystemBase(), format, HiddenExportFormats);
            }

            // We need to set the full path before passing off to the DevEx export, because otherwise the report name
            // will result in a full path that is too long to export. To do this, we remove the file name generated by
            // DevEx, and then set the full path to its output including the file name built from the report name.
            var exportOptionsFileName = Path.GetFileName(exportOptionsVm.FileName);

            if (report != null && exportOptionsFileName != null && exportOptionsFileName.IsNotNullOrWhiteSpace())
            {
                var exportOptionsFileNameWithoutExtension = Path.GetFileNameWithoutExtension(exportOptionsFileName);

                // Replace swaps every occurrence of the generated base name for the report name.
                // For example, "Report1.xlsx" with report name "Costs" becomes "Costs.xlsx".
                exportOptionsFileName = exportOptionsFileName.Replace(exportOptionsFileNameWithoutExtension, report.Name);
            }

            var fullExportPath = string.Empty;
            try
            {
                // Any failure here is logged and leaves fullExportPath empty, so the view model
                // keeps its own generated file name.
                fullExportPath = new FileInfo(GetFullExportFolder(CurrentExportPath, exportOptionsFileName)).FullName;
                Log.Information($"[DocumentPreviewControlEx] Export Path {fullExportPath}.");
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"[DocumentPreviewControlEx] Failed to get full path for Path: {CurrentExportPath} Filename: {exportOptionsFileName}.");
            }

            if (fullExportPath.IsNotNullOrWhiteSpace())
            {
                exportOptionsVm.FileName = fullExportPath;
            }

            return exportOptionsVm;
        }

        /// <summary>
        /// Folders are tried in this order: the user's path (or Documents if it is blank), then
        /// Documents, then Desktop. Each is accepted only if the combined path is under 260
        /// characters. For example, a 250-character folder plus "\Costs.xlsx" gives 261 characters,
        /// so Documents is tried next. If none fits, the file goes to the Documents drive root with
        /// no length check.
        /// </summary>
        private string GetFullExportFolder(string userExportPath, string fileName)
        {
            // Keep the user's export path
            if (userExportPath.IsNullOrWhiteSpace())
            {
                userExportPath = _defaultExportDirectory;
            }

            // Processes starting paths with "\\?\" greater that 260 characters, .net Path.GetFullPath does not support this
            // This will only happen with the users selected export path
            if (userExportPath.StartsWith(@"\\?\"))
            {
                // Drops the four-character "\\?\" prefix before GetFullPath.
                userExportPath = userExportPath.Substring(4);
            }
            
            userExportPath = Path.GetFullPath(userExportPath);

            var combinedPath = Path.Combine(userExportPath, fileName);
            if (combinedPath.Length < MaxFilePath)
            {
                return combinedPath;
            }

            combinedPath = Path.Combine(_defaultExportDirectory, fileName);
            if (combinedPath.Length < MaxFilePath)
            {
                return combinedPath;
            }

            combinedPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            if (combinedPath.Length < MaxFilePath)
            {
                return combinedPath;
            }

            // The first three characters of the Documents path, for example "C:\" from
            // "C:\Users\...".
            return Path.Combine(_defaultExportDirectory.Substring(0, 3), fileName);
        }

        private void SaveExportLocation(ExportOptionsViewModelBase exportOptionsVm)
        {
            // If the chosen file name has no directory part, the previous CurrentExportPath is
            // kept.
            var userSelectedResultsLocation = Path.GetDirectoryName(exportOptionsVm.FileName);

            if (!userSelectedResultsLocation.IsNotNullOrWhiteSpace())
            {
                return;
            }

            CurrentExportPath = userSelectedResultsLocation;
        }

        /// <summary>
        /// Only Xls and Xlsx count as Excel, and a null format is treated as not Excel.
        /// </summary>
        private static bool IsExcelExport(ExportFormat? format)
        {
            if (format == null)
            {
                return false;
            }

            return format.Value == ExportFormat.Xls || format.Value == ExportFormat.Xlsx;
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        // ReSharper disable once InconsistentNaming
        private void OnPropertyChanged([CallerMemberName] string propertyName=null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged implementation
    }
}
