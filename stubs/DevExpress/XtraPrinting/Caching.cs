// Stands in for DevExpress.XtraPrinting.Caching (the DevExpress report engine's cached document
// source, not served): a report whose pages would be kept in a document storage. A plain stand-in:
// it builds the wrapped report's document and keeps no pages.
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using DevExpress.XtraReports;

namespace DevExpress.XtraPrinting.Caching
{
    public abstract class DocumentStorage
    {
    }

    /// <summary>Keeps cached pages under a directory (created if missing).</summary>
    public class FileDocumentStorage : DocumentStorage
    {
        public FileDocumentStorage(string directory)
        {
            Directory = directory;
        }

        public string Directory { get; }
    }

    public class CachedReportSource : Component, IReport
    {
        public CachedReportSource(IReport report, DocumentStorage storage)
        {
            Report = report;
            Storage = storage;
        }

        public IReport Report { get; }

        public DocumentStorage Storage { get; }

        public bool AllowSingleFileExport { get; set; } = true;

        public PrintingSystemBase PrintingSystem => Report.PrintingSystem;

        public void CreateDocument() => Report.CreateDocument();

        public Task CreateDocumentAsync() => Task.Run(() => Report.CreateDocument());

        public void StopPageBuilding() => Report.StopPageBuilding();
    }
}
