/*
 * Holds five boolean export switches that callers set before a matrix export runs; the constructor
 * turns every one of them on.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public class MatrixOptionsModel
    {
        /// <summary>
        /// Every switch starts as true, so a new instance with nothing changed includes all rate
        /// and attribute sets and opens the exported file; callers only clear what they want to
        /// leave out.
        /// </summary>
        public MatrixOptionsModel()
        {
            ExportSellRates = true;
            ExportEstimatedRates = true;
            ExportInputAttributes = true;
            ExportOutputAttributes = true;
            OpenExportedFile = true;
        }

        public bool ExportEstimatedRates { get; set; }

        public bool ExportSellRates { get; set; }

        public bool ExportInputAttributes { get; set; }

        public bool OpenExportedFile { get; set; }

        public bool ExportOutputAttributes { get; set; }
    }
}
