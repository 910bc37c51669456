/*
 * Holds the eight settings of the Reports options page as properties that notify on change,
 * including the logo as a byte array that can be cleared. LoadOptions copies them from the
 * ReportOptions section of an OptionsModel, or from a new ReportOptionsModel when that section is
 * null. SaveOptions replaces the section with a new model built from the current values.
 * ResetOptions reloads from a new OptionsModel to restore the defaults, and nothing reaches the
 * options model until SaveOptions runs.
 */
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The Reports page of the options: the company name and logo printed on reports, the date
    /// format, the zero-value text, alternating line backgrounds and the export settings the
    /// reports module reads (ReportOptions).
    /// </summary>
    public class ReportsViewModel : ViewModel, IAmAUserOptionsViewModel
    {
        private string _companyName;
        private byte[] _image;
        private string _dateFormat;
        private bool _useAlternatingLineBackground;
        private string _zeroValueReplacement;
        private string _reportExportPath;
        private bool _exportHeadersToExcel;
        private bool _enableExperimentReportExport;

        public ReportsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            // Nothing needs fetching before display, so the page is ready once it is constructed.
            IsReady = true;
        }

        public string HeaderText => "Reports";

        public string Description => null;

        public string CompanyName
        {
            get => _companyName;
            set { if (_companyName == value) return; _companyName = value; NotifyOfPropertyChange(); }
        }

        public byte[] Image
        {
            get => _image;
            // The logo is compared by reference, not by content, so assigning an equal but
            // distinct array still notifies. Every change also refreshes CanClearImage so that
            // bindings on it follow the logo.
            set { if (ReferenceEquals(_image, value)) return; _image = value; NotifyOfPropertyChange(); NotifyOfPropertyChange(nameof(CanClearImage)); }
        }

        /// <summary>
        /// True only while a logo is held; the Image setter keeps it current.
        /// </summary>
        public bool CanClearImage => Image != null;

        /// <summary>
        /// Removes the logo from the reports.
        /// </summary>
        public void ClearImage()
        {
            // Going through the setter rather than the field raises both the Image and the
            // CanClearImage notifications.
            Image = null;
        }

        public string DateFormat
        {
            get => _dateFormat;
            set { if (_dateFormat == value) return; _dateFormat = value; NotifyOfPropertyChange(); }
        }

        public bool UseAlternatingLineBackground
        {
            get => _useAlternatingLineBackground;
            set { if (_useAlternatingLineBackground == value) return; _useAlternatingLineBackground = value; NotifyOfPropertyChange(); }
        }

        public string ZeroValueReplacement
        {
            get => _zeroValueReplacement;
            set { if (_zeroValueReplacement == value) return; _zeroValueReplacement = value; NotifyOfPropertyChange(); }
        }

        public string ReportExportPath
        {
            get => _reportExportPath;
            set { if (_reportExportPath == value) return; _reportExportPath = value; NotifyOfPropertyChange(); }
        }

        public bool ExportHeadersToExcel
        {
            get => _exportHeadersToExcel;
            set { if (_exportHeadersToExcel == value) return; _exportHeadersToExcel = value; NotifyOfPropertyChange(); }
        }

        public bool EnableExperimentReportExport
        {
            get => _enableExperimentReportExport;
            set { if (_enableExperimentReportExport == value) return; _enableExperimentReportExport = value; NotifyOfPropertyChange(); }
        }

        public void LoadOptions(OptionsModel options)
        {
            // A null ReportOptions section loads the defaults of a new ReportOptionsModel.
            var reports = options.ReportOptions ?? new ReportOptionsModel();
            CompanyName = reports.CompanyName;
            // The array reference is taken as is, so the page and the options model hold the same
            // logo bytes.
            Image = reports.Image;
            DateFormat = reports.DateFormat;
            UseAlternatingLineBackground = reports.UseAlternatingLineBackground;
            ZeroValueReplacement = reports.ZeroValueReplacement;
            ReportExportPath = reports.ReportExportPath;
            ExportHeadersToExcel = reports.ExportHeadersToExcel;
            EnableExperimentReportExport = reports.EnableExperimentReportExport;
        }

        public void SaveOptions(OptionsModel options)
        {
            // The section is replaced by a new object. Image is assigned by reference, so the
            // saved model shares the page's array.
            options.ReportOptions = new ReportOptionsModel
            {
                CompanyName = CompanyName,
                Image = Image,
                DateFormat = DateFormat,
                UseAlternatingLineBackground = UseAlternatingLineBackground,
                ZeroValueReplacement = ZeroValueReplacement,
                ReportExportPath = ReportExportPath,
                ExportHeadersToExcel = ExportHeadersToExcel,
                EnableExperimentReportExport = EnableExperimentReportExport
            };
        }

        public void ResetOptions()
        {
            // Defaults come back on this page only; they are stored when SaveOptions is next
            // called.
            LoadOptions(new OptionsModel());
        }

        bool IAmAOptionsViewModel.IsValid()
        {
            // This page's validity is the base ViewModel's validation of it.
            return IsValid();
        }
    }
}
