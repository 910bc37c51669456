/*
 * Holds the report settings that report classes read through IExpertEstimationReportModel.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models {
    public class ExpertEstimationReportModel : IExpertEstimationReportModel {
        public ReportInfoModel ReportInformation { get; set; }
    }
}
