using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IProjectAnalysisReportModelFactory
    {
        /// <summary>
        /// Builds the project analysis model from the server's answer and the options.
        /// </summary>
        ProjectAnalysisReportModel BuildModel(ProjectAnalysisReportDto reportDto, ProjectAnalysisReportOptionsViewModel optionsViewModel);
    }
}
