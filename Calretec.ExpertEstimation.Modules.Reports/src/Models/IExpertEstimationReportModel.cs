/*
 * Marks a report model as carrying settable report information; IReportModelFactory requires its
 * model type to implement this.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models
{
    public interface IExpertEstimationReportModel
    {
        ReportInfoModel ReportInformation { get; set; }
    }
}
