/*
 * Creates the risk and opportunities report model from the matching options view model, with no
 * DTO or extra flag.
 */
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.RiskAndOpportunities;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IRiskAndOpportunitiesReportModelFactory
    {
        RiskAndOpportunitiesReportModel Create(RiskAndOpportunitiesReportOptionsViewModel optionsViewModel);
    }
}
