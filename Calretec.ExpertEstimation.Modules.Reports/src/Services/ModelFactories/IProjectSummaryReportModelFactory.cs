/*
 * Creates the project summary report model from the project summary options view model, with no
 * DTO or flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectSummary;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IProjectSummaryReportModelFactory
    {
        ProjectSummaryReportModel Create(ProjectSummaryReportOptionsViewModel optionsViewModel);
    }
}
