/*
 * Creates the project resources report model from the resources options view model, with no DTO or
 * flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IProjectResourcesReportModelFactory
    {
        ProjectResourcesReportModel Create(ResourcesReportOptionsViewModel optionsViewModel);
    }
}
