/*
 * Copies spread results onto exported direct cost items: the tender rate, the margin spread, a
 * summed markup spread, and a per-source breakdown of overhead and hidden-item allocations. Map
 * first builds a lookup from source item id to its line number and hidden flag. It then walks
 * every export item and skips any that has no spread result, so those keep their existing values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class DirectCostItemSpreadMapper : IDirectCostItemSpreadMapper
    {
        public void Map(ExpertProjectExportContext context)
        {
            // Each tuple holds the source line number and whether the source is a hidden direct
            // cost item. Only hidden direct items and all overhead items are entered, which
            // matches the two spread kinds read below.
            var costScheduleItemLineNumbersById = new Dictionary<Guid, Tuple<int, bool>>();
            costScheduleItemLineNumbersById.AddRange(context.DirectCostSchedule.ItemsById.Values.Where(i => i.IsHidden).ToDictionaryWithCapacity(i => i.Id, i => new Tuple<int, bool>(i.LineNumber, true /* isHidden */)));
            costScheduleItemLineNumbersById.AddRange(context.OverheadCostSchedule.ItemsById.Values.ToDictionaryWithCapacity(i => i.Id, i => new Tuple<int, bool>(i.LineNumber, false /* isHidden */)));

            foreach(var exportItem in context.ExportModel.DirectCostItems)
            {
                if(context.DirectCostScheduleItemSpreadResultsById.ContainsKey(exportItem.Id))
                {
                    var itemSpreadResult = context.DirectCostScheduleItemSpreadResultsById[exportItem.Id];
                    exportItem.TenderRate = itemSpreadResult.SellRate;
                    exportItem.MarginSpread = itemSpreadResult.MarginSpread.TotalValue;
                    // Markup is the sum of the five non-margin spread totals: for example,
                    // pre-margin 2, risk 1, post-margin 0, overhead 4 and hidden 3 give 10.
                    var markupSpread = itemSpreadResult.PreMarginAdjustmentSpread.TotalValue + itemSpreadResult.RiskAndOpportunitySpread.TotalValue + itemSpreadResult.PostMarginAdjustmentSpread.TotalValue + itemSpreadResult.OverheadSpread.TotalValue + itemSpreadResult.HiddenItemSpread.TotalValue;
                    exportItem.MarkupSpread = markupSpread;

                    // One allocation is built for each source id in the overhead spread, with the
                    // lookup supplying that source's line number and hidden flag.
                    List<SpreadAllocation> spreadAllocations = itemSpreadResult.OverheadSpread.SpecificAllocationValueBySourceId.Select(spreadResult => new { spreadResult, sourceLineDetails = costScheduleItemLineNumbersById.ContainsKey(spreadResult.Key) ? costScheduleItemLineNumbersById[spreadResult.Key] : null }).Select(a => new SpreadAllocation
                    {
                        SourceItemIsHidden = a.sourceLineDetails.Item2,
                        SourceItemLineNumber = a.sourceLineDetails.Item1,
                        LabourValue = a.spreadResult.Value[ResourceType.Labour] + (context.ConvertOtherResourceTypeTo == ResourceType.Labour ? a.spreadResult.Value[ResourceType.Other] : 0),
                        MaterialValue = a.spreadResult.Value[ResourceType.Material] + (context.ConvertOtherResourceTypeTo == ResourceType.Material ? a.spreadResult.Value[ResourceType.Other] : 0),
                        PlantValue = a.spreadResult.Value[ResourceType.Plant] + (context.ConvertOtherResourceTypeTo == ResourceType.Plant ? a.spreadResult.Value[ResourceType.Other] : 0),
                        SubcontractValue = a.spreadResult.Value[ResourceType.Subcontract] + (context.ConvertOtherResourceTypeTo == ResourceType.Subcontract ? a.spreadResult.Value[ResourceType.Other] : 0),
                    }).ToList();

                    // Hidden-item allocations use the same field mapping and are appended after
                    // the overhead ones, so the exported array lists overhead sources first.
                    spreadAllocations.AddRange(itemSpreadResult.HiddenItemSpread.SpecificAllocationValueBySourceId.Select(spreadResult => new { spreadResult, sourceLineDetails = costScheduleItemLineNumbersById.ContainsKey(spreadResult.Key) ? costScheduleItemLineNumbersById[spreadResult.Key] : null }).Select(a => new SpreadAllocation
                    {
                        SourceItemIsHidden = a.sourceLineDetails.Item2,
                        SourceItemLineNumber = a.sourceLineDetails.Item1,
                        LabourValue = a.spreadResult.Value[ResourceType.Labour] + (context.ConvertOtherResourceTypeTo == ResourceType.Labour ? a.spreadResult.Value[ResourceType.Other] : 0),
                        MaterialValue = a.spreadResult.Value[ResourceType.Material] + (context.ConvertOtherResourceTypeTo == ResourceType.Material ? a.spreadResult.Value[ResourceType.Other] : 0),
                        PlantValue = a.spreadResult.Value[ResourceType.Plant] + (context.ConvertOtherResourceTypeTo == ResourceType.Plant ? a.spreadResult.Value[ResourceType.Other] : 0),
                        SubcontractValue = a.spreadResult.Value[ResourceType.Subcontract] + (context.ConvertOtherResourceTypeTo == ResourceType.Subcontract ? a.spreadResult.Value[ResourceType.Other] : 0),
                    }));

                    exportItem.SpreadAllocations = spreadAllocations.ToArray();
                }
            }
        }
    }
}
