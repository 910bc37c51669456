/*
 * Attaches a cost estimate export model to each overhead cost schedule export item that is a
 * contributing item with a quantity that passes IsNotNullOrZero. MapCostEstimates finds the export
 * item already created for each selected item by id. It builds the estimate through the inherited
 * MapCostEstimate and passes a callback that fills in each line's resource type rates and cost
 * code. The export items must already be in context.ExportModel.OverheadCostItems, which
 * OverheadCostScheduleItemMapper.MapItems fills, so that mapper has to run first.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class OverheadCostCostEstimateMapper : CostEstimateMapper, IOverheadCostCostEstimateMapper
    {
        public void MapCostEstimates(ExpertProjectExportContext context)
        {
            var items = context.OverheadCostSchedule.ItemsById.Values
                .Where(i => i.IsContributingItem && i.Quantity.IsNotNullOrZero())
                .ToArray();

            // Indexed by id so each selected schedule item can find its export item; every
            // selected item needs a matching export item or the lookup fails.
            var exportModelsById = context.ExportModel.OverheadCostItems
                .ToDictionaryWithCapacity(i => i.Id, i => i);

            items.ForEach(i =>
            {
                var csi = exportModelsById[i.Id];
                // The estimate is found by the item's CostEstimateId, but its result is found by
                // going through the schedule result's CostEstimateCalculationResultId. The
                // callback passes the schedule item id along, so line code allocations are read
                // for this item only.
                var teip = new Calretec.ExpertEstimation.ImportExport.ExpertProject.CostEstimateExportModel();
                // ReSharper disable once AccessToForEachVariableInClosure
                MapCostEstimate(context, ref teip, context.OverheadCostEstimatesById[i.CostEstimateId], context.OverheadCostEstimateResultsById[context.OverheadCostScheduleResultsById[i.Id].CostEstimateCalculationResultId], (exportContext, line, lineExportModel) =>
                {
                    // ReSharper disable once AccessToForEachVariableInClosure
                    // ReSharper disable once AccessToModifiedClosure
                    MapCostEstimateLine(context, i.Id, line, lineExportModel);
                });
                // The estimate is attached only after every line has been mapped through the
                // callback.
                csi.CostEstimate = teip;
            });
        }

        /// <summary>
        /// Fills one exported estimate line with the rates of its resource, split by base resource
        /// type, and with the cost code it is allocated to.
        /// </summary>
        protected void MapCostEstimateLine(ExpertProjectExportContext context, Guid costScheduleItemId, ICostEstimateLine costEstimateLine, Calretec.ExpertEstimation.ImportExport.ExpertProject.CostEstimateLineExportModel costEstimateLineModel)
        {
            // Lines without a resource keep whatever rates the line model already has.
            if (costEstimateLine.ResourceId.IsNotNullOrEmpty())
            {
                var resourceId = costEstimateLine.ResourceId!.Value;
                // Resource usage is reduced to base type totals, with the Other type handled
                // through ConvertOtherResourceTypeTo. The result is then read for all four types,
                // so it must contain each of them.
                var totals = context.ResourceResultsById[resourceId].ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById, context.ConvertOtherResourceTypeTo);
                costEstimateLineModel.LabourRate = totals[Enums.ResourceType.Labour];
                costEstimateLineModel.MaterialRate = totals[Enums.ResourceType.Material];
                costEstimateLineModel.PlantRate = totals[Enums.ResourceType.Plant];
                costEstimateLineModel.SubcontractRate = totals[Enums.ResourceType.Subcontract];
            }
            // Picks the first code whose allocation for this schedule item lists this line's id.
            // With no code set, or no such code, no cost code is set.
            var codeAllocation = context.CodeSet?.Items.FirstOrDefault(c => 
                    c.OverheadCostScheduleCostEstimateLines.ContainsKey(costScheduleItemId) &&
                    c.OverheadCostScheduleCostEstimateLines[costScheduleItemId].Contains(costEstimateLine.Id));
            if (codeAllocation != null)
            {
                var codeName = codeAllocation.GetCodeNameWithPath(context.CodesById, '.');
                costEstimateLineModel.CostCode = codeName;
            }
        }
    }
}
