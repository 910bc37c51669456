using DevExpress.Export.Xl;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// The parts of a cell format the style registry builds: unset parts keep the defaults.
    /// </summary>
    public class ExcelStyle
    {
        public bool? Bold { get; set; }

        public XlColor FontColor { get; set; }

        public XlColor FillColor { get; set; }

        public string NumberFormat { get; set; }

        public XlHorizontalAlignment? HorizontalAlignment { get; set; }

        public bool? WrapText { get; set; }
    }
}
