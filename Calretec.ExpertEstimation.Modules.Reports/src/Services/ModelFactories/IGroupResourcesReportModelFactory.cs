/*
 * Creates a group resources report model from a project group resources DTO through two overloads:
 * one for group resource options and one for code allocation options. Both reports therefore build
 * the same model type from the same DTO.
 */
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResourceCodeAllocations;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IGroupResourcesReportModelFactory
    {
        GroupResourcesReportModel Create(ProjectGroupResourcesReportDto dto, GroupResourcesReportOptionsViewModel optionsViewModel);
        GroupResourcesReportModel Create(ProjectGroupResourcesReportDto dto, GroupResourceCodeAllocationsReportOptionsViewModel optionsViewModel);
    }
}
