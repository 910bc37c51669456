/*
 * Turns a direct focus spread allocations report DTO into an array of item report models; unlike
 * most factories here, it takes no options view model.
 */
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.DirectFocus;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IDirectFocusSpreadAllocationsReportModelFactory
    {
        DirectFocusSpreadAllocationsItemReportModel[] CreateDirectFocusSpreadAllocationsItemModels(DirectFocusSpreadAllocationsReportDto dto);
    }
}
