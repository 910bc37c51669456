/*
 * Asks the user for a save location through the Win32 SaveFileDialog as a coroutine step,
 * configured beforehand by chained With... and SuppressOverwritePrompt calls. ExecuteAction builds
 * the dialog from those settings, and on confirmation stores the chosen path and its folder; a
 * dismissed dialog yields a cancelled result.
 */
using System.IO;
using Caliburn.Micro;
using Microsoft.Win32;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    /// <summary>
    /// Overwrite prompting is on unless it is suppressed.
    /// </summary>
    public class ShowSaveFileDialog : ResultBase
    {
        private string _filter;
        private string _defaultExtension;
        private string _title;
        private bool _overwritePrompt = true;

        /// <summary>
        /// Holds the suggested name passed into the dialog and, after a confirmed choice, the full
        /// path the user picked.
        /// </summary>
        public string FileName { get; private set; }

        public string FolderPath { get; private set; }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context = null)
        {
            var dialog = new SaveFileDialog
                             {
                                 AddExtension = true,
                                 CheckPathExists = true,
                                 DefaultExt = _defaultExtension,
                                 OverwritePrompt = _overwritePrompt,
                                 FileName = FileName
                             };

            // Title and filter are set only when supplied, so dialog defaults apply otherwise.
            if (_title != null)
            {
                dialog.Title = _title;
            }

            if (_filter != null)
            {
                dialog.Filter = _filter;
            }

            // ShowDialog returns a nullable bool, so only true counts as confirmation; false or
            // null go to the cancelled branch.
            if (dialog.ShowDialog() == true)
            {
                FileName = dialog.FileName;
                // FileInfo is used only to derive the directory, for example "C:\Reports\a.csv"
                // gives FolderPath "C:\Reports".
                var info = new FileInfo(FileName);
                // FolderPath is set only after a confirmed choice.
                FolderPath = info.DirectoryName;
                return new ResultCompletionEventArgs();
            }

            // On cancel, FileName and FolderPath keep their earlier values, and WasCancelled lets
            // the calling coroutine stop.
            return new ResultCompletionEventArgs {WasCancelled = true};
        }

        public ShowSaveFileDialog WithFilter(string filter)
        {
            _filter = filter;
            return this;
        }

        public ShowSaveFileDialog WithTitle(string title)
        {
            _title = title;
            return this;
        }

        public ShowSaveFileDialog WithDefaultExtension(string ext)
        {
            _defaultExtension = ext;
            return this;
        }

        public ShowSaveFileDialog WithFileName(string fileName)
        {
            FileName = fileName;
            return this;
        }

        public ShowSaveFileDialog SuppressOverwritePrompt()
        {
            _overwritePrompt = false;
            return this;
        }
    }
}
