using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    /// <summary>
    /// The user's general report settings (the reports page of the options dialog), shared by
    /// every report: the company name and header image printed on each report, the date format,
    /// the text shown in place of zero values and the export folder.
    /// </summary>
    public class ReportOptionsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string CompanyName { get; set; }

        /// <summary>
        /// The header image as stored image file bytes; null prints no image.
        /// </summary>
        public byte[] Image { get; set; }

        public string DateFormat { get; set; }

        public bool UseAlternatingLineBackground { get; set; }

        /// <summary>
        /// Printed instead of a zero value where a report replaces zeros; blank prints nothing.
        /// </summary>
        public string ZeroValueReplacement { get; set; }

        /// <summary>
        /// The folder last used for report exports.
        /// </summary>
        public string ReportExportPath { get; set; }

        public bool ExportHeadersToExcel { get; set; }

        /// <summary>
        /// Experimental: reports that support it export their data instead of a cached document.
        /// </summary>
        public bool EnableExperimentReportExport { get; set; }
    }
}
