/*
 * Turns an AllocatedItemFocusSpreadAllocationsReportDto into an array of item report models, with
 * the bool onlyShowAllocatiedItems passed alongside the DTO.
 */
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.AllocatedItemFocus;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IAllocatedItemFocusSpreadAllocationsReportModelFactory
    {
        AllocatedItemFocusSpreadAllocationsItemReportModel[] CreateAllocatedItemFocusSpreadAllocationsItemModels(AllocatedItemFocusSpreadAllocationsReportDto dto, bool onlyShowAllocatiedItems);
    }
}
