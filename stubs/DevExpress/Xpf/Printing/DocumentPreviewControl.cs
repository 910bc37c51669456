// Stands in for DevExpress.Xpf.Printing (the DevExpress WPF report preview, not served): the
// preview control the reports module derives from and the export options it fills in. A plain
// stand-in: the control shows nothing, and exporting writes no document (there is no renderer).
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Printing.PreviewControl;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Printing
{
    public class DocumentPreviewControl : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty =
            DependencyProperty.Register("DocumentSource", typeof(object), typeof(DocumentPreviewControl), new PropertyMetadata(null));

        public object DocumentSource
        {
            get => GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        /// <summary>The document shown: the printing system of the report in DocumentSource.</summary>
        public DocumentViewModel Document => new DocumentViewModel((DocumentSource as IReport)?.PrintingSystem ?? new PrintingSystemBase());

        public ExportFormat[] HiddenExportFormats { get; set; } = new ExportFormat[0];

        public virtual bool CanSave() => true;

        public virtual void Export(ExportFormat? format)
        {
            if (format == null) return;
            var options = ExportOptionsViewModel.Create(Document.PrintingSystem, format.Value, HiddenExportFormats);
            if (ShowExportOptionsDialog(options)) Export(options);
        }

        /// <summary>No dialog is shown; the options are taken as they are when a file is named.</summary>
        protected virtual bool ShowExportOptionsDialog(ExportOptionsViewModelBase options) =>
            !string.IsNullOrWhiteSpace(options.FileName);

        /// <summary>There is no renderer: nothing is written.</summary>
        protected virtual void Export(ExportOptionsViewModelBase options)
        {
        }
    }

    public abstract class ExportOptionsViewModelBase
    {
        public string FileName { get; set; }
    }

    public class ExportOptionsViewModel : ExportOptionsViewModelBase
    {
        private ExportOptionsViewModel(PrintingSystemBase printingSystem, ExportFormat format)
        {
            PrintingSystem = printingSystem;
            Format = format;
            FileName = (string.IsNullOrEmpty(printingSystem.Document.Name) ? "Document" : printingSystem.Document.Name)
                       + "." + format.ToString().ToLowerInvariant();
        }

        public PrintingSystemBase PrintingSystem { get; }

        public ExportFormat Format { get; }

        public bool ShowOptionsBeforeExport { get; set; }

        public static ExportOptionsViewModel Create(PrintingSystemBase printingSystem, ExportFormat format, ExportFormat[] hiddenFormats)
        {
            if (hiddenFormats != null && hiddenFormats.Contains(format))
                throw new System.ArgumentException("The export format " + format + " is hidden.", nameof(format));
            return new ExportOptionsViewModel(printingSystem, format);
        }

        /// <summary>No file dialog: the file name stays as proposed; true when it names a folder that exists.</summary>
        public bool SelectFile()
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(FileName));
            return string.IsNullOrEmpty(directory) || Directory.Exists(directory);
        }
    }
}

namespace DevExpress.Xpf.Printing.PreviewControl
{
    public class DocumentViewModel
    {
        public DocumentViewModel(PrintingSystemBase printingSystem)
        {
            PrintingSystem = printingSystem;
        }

        public PrintingSystemBase PrintingSystem { get; }
    }
}
