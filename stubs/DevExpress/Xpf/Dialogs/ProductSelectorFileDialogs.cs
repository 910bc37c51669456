// Stands in for DevExpress.Xpf.Dialogs' file dialogs (DXFileDialog, DXSaveFileDialog): the standard
// WPF save dialog with the same settings.
using Microsoft.Win32;

namespace DevExpress.Xpf.Dialogs
{
    public abstract class DXFileDialog
    {
        public string Filter { get; set; }

        public string DefaultExt { get; set; }

        public bool AddExtension { get; set; } = true;

        public string InitialDirectory { get; set; }

        public string FileName { get; set; }

        public string Title { get; set; }

        protected abstract FileDialog CreateDialog();

        public bool? ShowDialog()
        {
            // This stub shows the standard Microsoft.Win32 dialog, unlike DevExpress, whose
            // DXFileDialog shows its own themed dialog.
            var dialog = CreateDialog();
            dialog.Filter = Filter ?? string.Empty;
            dialog.DefaultExt = DefaultExt ?? string.Empty;
            dialog.AddExtension = AddExtension;
            dialog.InitialDirectory = InitialDirectory ?? string.Empty;
            dialog.FileName = FileName ?? string.Empty;
            if (Title != null)
            {
                dialog.Title = Title;
            }

            var result = dialog.ShowDialog();
            if (result == true)
            {
                FileName = dialog.FileName;
            }

            return result;
        }
    }

    public class DXSaveFileDialog : DXFileDialog
    {
        public bool OverwritePrompt { get; set; } = true;

        protected override FileDialog CreateDialog()
        {
            return new SaveFileDialog { OverwritePrompt = OverwritePrompt };
        }
    }
}
