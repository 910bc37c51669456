// Stands in for DevExpress.Mvvm.UI.OpenFileDialogService: shows the standard WPF open-file dialog.
using Microsoft.Win32;

namespace DevExpress.Mvvm.UI
{
    public class OpenFileDialogService : IOpenFileDialogService
    {
        private string _fileName;

        public string Filter { get; set; }

        public string InitialDirectory { get; set; }

        public string Title { get; set; }

        public bool ShowDialog()
        {
            var dialog = new OpenFileDialog
            {
                Filter = Filter ?? string.Empty,
                InitialDirectory = InitialDirectory ?? string.Empty,
                CheckFileExists = true
            };
            if (Title != null)
            {
                dialog.Title = Title;
            }

            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            _fileName = dialog.FileName;
            return true;
        }

        public string GetFullFileName()
        {
            return _fileName;
        }
    }
}
