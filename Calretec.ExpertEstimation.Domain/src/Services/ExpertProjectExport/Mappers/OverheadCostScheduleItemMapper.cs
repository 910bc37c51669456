/*
 * Builds the overhead cost schedule export items through the inherited MapItemsInternal and stores
 * them on the export model. When a code set is present, each item also gets three arrays: its
 * percentage split across codes, per-code rates by base resource type, and per-code rates for each
 * resource. Both kinds of rate are divided by the item quantity. Percentage allocations are
 * matched by item id, while calculated code usage is matched by item line number.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class OverheadCostScheduleItemMapper : CostScheduleItemMapper, IOverheadCostScheduleItemMapper
    {
        public OverheadCostScheduleItemMapper(IResourceUsageMapper resourceUsageMapper) : base(resourceUsageMapper)
        {
        }

        public void MapItems(ExpertProjectExportContext context)
        {
            // The callback ignores its result argument and only adds code data to the export
            // model.
            var exportModels = MapItemsInternal(context, context.OverheadCostSchedule.ItemsById, context.OverheadCostEstimatesById, context.OverheadCostScheduleResultsById, context.OverheadCostEstimateResultsById,
                (csi, r, m) =>
                {
                    MapOverheadCostScheduleItemCallback(context, csi, m);
                });
      
            context.ExportModel.OverheadCostItems = exportModels;
        }
        
        private void MapOverheadCostScheduleItemCallback(ExpertProjectExportContext context, ICostScheduleItem item, CostScheduleItemExportModel model)
        {
            // Without a code set the three code properties are not assigned here.
            if (context.CodeSet != null)
            {
                // Rebuilt for every item and used to build code names with their path; duplicate
                // code ids would make ToDictionary throw.
                var codesById = context.CodeSet.Items.ToDictionary(k => k.Id, v => v);
                // Stored allocations are fractions, so 0.25 becomes a Percentage of 25.
                var codeAllocations = context.CodeSet.Items.Where(code => code.OverheadCostScheduleItems.ContainsKey(item.Id)).Select(
                    code => new CodeAllocationPercentageExportModel
                    {
                        Code = code.GetCodeNameWithPath(codesById, '.'),
                        Percentage = code.OverheadCostScheduleItems[item.Id]*100.0m
                    });
                // Usage is keyed by line number, not id. ToArray makes sure the lookup runs once,
                // because both rate queries below read the result.
                var codeCalculations = context.CodeSetCodeAllocationValue.CodeUsage.Values.Where(cru => cru.OverheadCostScheduleUsage.Items.ContainsKey(item.LineNumber)).Select(
                    // ReSharper disable once AccessToForEachVariableInClosure
                    // ReSharper disable once AccessToModifiedClosure
                    cru =>
                        new
                        {
                            Code = codesById[cru.Id],
                            CostScheduleItemResourceUsage = cru.OverheadCostScheduleUsage.Items[item.LineNumber]
                        }).ToArray();

                // A null or zero quantity falls back to 1, so totals are exported undivided rather
                // than dividing by zero. For example, labour 500 over quantity 4 gives a rate of
                // 125.
                var costScheduleItemQuantity = item.Quantity.GetValueOrDefault(1.0m);
                if (costScheduleItemQuantity == 0)
                {
                    costScheduleItemQuantity = 1.0m;
                }
                
                // Codes whose usage has no resources get no rates row.
                var resourceRates = codeCalculations.Where(usage => usage.CostScheduleItemResourceUsage.ResourceUsage.Resources.Any())
                    .Select(usage => new
                    {
                        usage,
                        resourceTypeTotals = usage.CostScheduleItemResourceUsage.ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById, context.ConvertOtherResourceTypeTo)
                    }).Select(a =>
                        new CodeAllocationRatesExportModel
                        {
                            CostCode = a.usage.Code.GetCodeNameWithPath(codesById, '.'),
                            LabourRate = a.resourceTypeTotals[ResourceType.Labour] / costScheduleItemQuantity,
                            MaterialRate = a.resourceTypeTotals[ResourceType.Material] / costScheduleItemQuantity,
                            PlantRate = a.resourceTypeTotals[ResourceType.Plant] / costScheduleItemQuantity,
                            SubcontractRate = a.resourceTypeTotals[ResourceType.Subcontract] / costScheduleItemQuantity
                        });

                // One row for each pair of code and resource. ResourceNamesById and
                // ResourceQuantities must both contain every listed resource.
                var codeResources = codeCalculations.SelectMany(codeUsage => codeUsage.CostScheduleItemResourceUsage.ResourceUsage.Resources,
                    (codeUsage, resource) =>
                        new CodeResourceUsageExportModel
                        {
                            Code = codeUsage.Code.GetCodeNameWithPath(codesById, '.'),
                            ResourceName = context.ResourceNamesById[resource],
                            Rate = codeUsage.CostScheduleItemResourceUsage.ResourceUsage.ResourceQuantities[resource] / costScheduleItemQuantity
                        });

                
                // The ToArray calls run the deferred queries now, while the context is still in
                // scope.
                model.CodeAllocationsRates = resourceRates.ToArray();
                model.CodeAllocations = codeAllocations.ToArray();
                model.ResourceCodeRates = codeResources.ToArray();
            }
        }
    }
}
