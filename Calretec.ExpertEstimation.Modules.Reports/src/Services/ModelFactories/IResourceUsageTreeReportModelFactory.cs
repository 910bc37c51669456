/*
 * Creates the resource usage tree report model from a tree report DTO and its options view model,
 * with the DTO passed first.
 */
using Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ResourceUsage;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IResourceUsageTreeReportModelFactory
    {
        ResourceUsageTreeReportModel Create(ResourceUsageTreeReportDto treeReportDto, ResourceUsageTreeReportOptionsViewModel optionsViewModel);
    }
}
