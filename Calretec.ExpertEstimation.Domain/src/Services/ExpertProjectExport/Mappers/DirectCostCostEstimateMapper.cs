/*
 * Fills in the cost estimate of each exported direct cost item and adds per-resource-type rates
 * and a cost code to each estimate line. MapCostEstimates pairs each chosen schedule item with its
 * export model, estimate and calculation result from the shared context. It passes line-level work
 * to MapCostEstimateLine through the callback it gives the inherited MapCostEstimate.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class DirectCostCostEstimateMapper : CostEstimateMapper, IDirectCostCostEstimateMapper
    {
        public void MapCostEstimates(ExpertProjectExportContext context)
        {
            // Only contributing items with a non-null, non-zero quantity get an estimate; other
            // export models keep whatever CostEstimate they already have.
            var directCostItems = context.DirectCostSchedule.ItemsById.Values.Where(i => i.IsContributingItem && i.Quantity.IsNotNullOrZero()).ToArray();
            var exportModelsById = context.ExportModel.DirectCostItems.ToDictionaryWithCapacity(i => i.Id, i => i);

            directCostItems.ForEach(i =>
            {
                // The dictionary indexer throws if a chosen item has no export model, so every
                // selected item must already be in ExportModel.DirectCostItems.
                var exportModel = exportModelsById[i.Id];
                var costEstimateExportModel = new CostEstimateExportModel();
                // The calculation result takes two lookups: the item's schedule result gives a
                // CostEstimateCalculationResultId, which then keys the estimate results.
                MapCostEstimate(context,
                    ref costEstimateExportModel,
                    context.DirectCostEstimatesById[i.CostEstimateId],
                    context.DirectCostEstimateResultsById[context.DirectCostScheduleResultsById[i.Id].CostEstimateCalculationResultId],
                    (exportContext, line, lineExportModel) =>  {
                        MapCostEstimateLine(context, i.Id, line, lineExportModel);
                    });
                exportModel.CostEstimate = costEstimateExportModel;
            });
        }

        protected void MapCostEstimateLine(ExpertProjectExportContext context, Guid costScheduleItemId, ExpertEstimation.Interfaces.ICostEstimateLine costEstimateLine, CostEstimateLineExportModel costEstimateLineModel)
        {
            if(costEstimateLine.ResourceId.IsNotNullOrEmpty())
            {
                // Rates are set only for lines tied to a resource, from that resource's usage
                // totals computed with the context's ConvertOtherResourceTypeTo setting.
                var resourceUsage = context.ResourceResultsById[costEstimateLine.ResourceId.Value].ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById, context.ConvertOtherResourceTypeTo);
                costEstimateLineModel.LabourRate = resourceUsage[ResourceType.Labour];
                costEstimateLineModel.MaterialRate = resourceUsage[ResourceType.Material];
                costEstimateLineModel.PlantRate = resourceUsage[ResourceType.Plant];
                costEstimateLineModel.SubcontractRate = resourceUsage[ResourceType.Subcontract];
            }

            // With no code set, code stays null and CostCode is left as it was; otherwise the
            // first code linked to both this item and this line is used.
            var code = context.CodeSet?.Items.FirstOrDefault(c => c.DirectCostScheduleCostEstimateLines.Any(a => a.ScheduleItemId == costScheduleItemId && a.EstimateLineId == costEstimateLine.Id));
            if(code != null)
            {
                var costCode = code.GetCodeNameWithPath(context.CodesById);
                costEstimateLineModel.CostCode = costCode;
            }
        }
    }
}
