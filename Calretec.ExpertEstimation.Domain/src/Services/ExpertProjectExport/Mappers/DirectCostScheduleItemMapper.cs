/*
 * Exports the direct cost schedule items into the export model and, when a code set is present,
 * adds cost-code data to each item model. The base MapItemsInternal receives the schedule items,
 * estimates and results held in the context, together with a callback that gets an item and its
 * export model. That callback fills three arrays on the model: code allocation percentages,
 * per-code labour, material, plant and subcontract rates, and per-code rates for each resource.
 * Every rate is divided by the item quantity.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class DirectCostScheduleItemMapper : CostScheduleItemMapper, IDirectCostScheduleItemMapper
    {
        public DirectCostScheduleItemMapper(IResourceUsageMapper resourceUsageMapper) : base(resourceUsageMapper)
        {
        }

        public void MapItems(ExpertProjectExportContext context)
        {
            // The lambda ignores the calculation result argument, because the callback reads
            // everything else it needs from the context.
            var items = MapItemsInternal<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>(context,
                context.DirectCostSchedule.ItemsById, context.DirectCostEstimatesById, context.DirectCostScheduleResultsById,
                context.DirectCostEstimateResultsById, (csi, r, m) => MapDirectCostScheduleItemCallback(context, csi, m));

            context.ExportModel.DirectCostItems = items;
        }

        private void MapDirectCostScheduleItemCallback(ExpertProjectExportContext context, ICostScheduleItem item, CostScheduleItemExportModel model)
        {
            // With no code set, the three code arrays are never assigned on the model.
            if (context.CodeSet != null)
            {
                // This id lookup is rebuilt on every callback and is used to build full code path
                // names.
                var codesById = context.CodeSet.Items.ToDictionary(k => k.Id, v => v);
                // Allocations marked Removed or made to other items are skipped, and codes left
                // with none are dropped. Fractions are summed and scaled to percent, so
                // allocations of 0.25 and 0.15 give 40.
                var codeAllocations = context.CodeSet.Items
                    .Select(code => new { code, allocations = code.DirectScheduleItemAllocations.Where(a => a.AllocationType != CodeAllocationType.Removed && a.ScheduleItemId == item.Id) })
                    .Where(a => a.allocations.Any())
                    .Select(a => new CodeAllocationPercentageExportModel() { Code = a.code.GetCodeNameWithPath(codesById), Percentage = a.allocations.Sum(b => b.AllocatedPercentage) * 100.0m });

                // Usage is matched on the item's LineNumber, not its Id, and every usage id must
                // exist in codesById.
                var matchingCodeAllocations = context.CodeSetCodeAllocationValue.CodeUsage.Values.Where(cru => cru.DirectCostScheduleUsage.Items.ContainsKey(item.LineNumber))
                    .Select(cru => new { Code = codesById[cru.Id], CostScheduleItemResourceUsage = cru.DirectCostScheduleUsage.Items[item.LineNumber] })
                    .ToArray();

                // A missing or zero quantity counts as 1, so rates equal the raw totals and
                // division by zero is avoided. For example, quantity 4 with a labour total of 200
                // gives a labour rate of 50.
                decimal costScheduleItemQuantity = item.Quantity ?? 1.0m;

                if (costScheduleItemQuantity == decimal.Zero)
                {
                    costScheduleItemQuantity = 1.0m;
                }

                // Codes whose usage lists no resources produce no rate entry.
                var codeAllocationRates = matchingCodeAllocations
                    .Where(usage => usage.CostScheduleItemResourceUsage.ResourceUsage.Resources.Any())
                    .Select(usage => new { usage, resourceTypeTotals = usage.CostScheduleItemResourceUsage.ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById, context.ConvertOtherResourceTypeTo) })
                    .Select(a => new CodeAllocationRatesExportModel
                    {
                        CostCode = a.usage.Code.GetCodeNameWithPath(codesById),
                        LabourRate = a.resourceTypeTotals[ResourceType.Labour] / costScheduleItemQuantity,
                        MaterialRate = a.resourceTypeTotals[ResourceType.Material] / costScheduleItemQuantity,
                        PlantRate = a.resourceTypeTotals[ResourceType.Plant] / costScheduleItemQuantity,
                        SubcontractRate = a.resourceTypeTotals[ResourceType.Subcontract] / costScheduleItemQuantity
                    });

                // One entry is produced per code and resource pair, and ResourceNamesById must
                // hold every resource used.
                var resourceCodeRates = matchingCodeAllocations
                    .SelectMany(codeUsage => codeUsage.CostScheduleItemResourceUsage.ResourceUsage.Resources, (codeUsage, resource) => new CodeResourceUsageExportModel { Code = codeUsage.Code.GetCodeNameWithPath(codesById), ResourceName = context.ResourceNamesById[resource], Rate = codeUsage.CostScheduleItemResourceUsage.ResourceUsage.ResourceQuantities[resource] / costScheduleItemQuantity });

                // ToArray runs the deferred queries before they are stored on the model.
                model.CodeAllocations = codeAllocations.ToArray();
                model.CodeAllocationsRates = codeAllocationRates.ToArray();
                model.ResourceCodeRates = resourceCodeRates.ToArray();
            }
        }
    }

}
