/*
 * Flattens a set of cost schedule items, direct or overhead, into export rows. Each row carries
 * its parent's line number, a child flag, an item type code, per-resource-type cost totals and
 * resource usage. Derived mappers call MapItemsInternal with dictionaries keyed by item id. It
 * works out the parent and child links and finds each item's result and cost estimate, then hands
 * every item to MapItem. MapItem fills the row, delegates resource usage to the injected
 * IResourceUsageMapper and finally runs the optional callback. Rows come out in the enumeration
 * order of itemsById.Values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{

    public abstract class CostScheduleItemMapper
    {
        /// <summary>
        /// Converts each result's cost estimate resource usage into export entries, using the
        /// context's resource names.
        /// </summary>
        private readonly IResourceUsageMapper _resourceUsageMapper;

        protected CostScheduleItemMapper(IResourceUsageMapper resourceUsageMapper)
        {
            _resourceUsageMapper = resourceUsageMapper;
        }
        
        protected CostScheduleItemExportModel[] MapItemsInternal<TCostScheduleItemType, TCostScheduleItemResultType>(
            ExpertProjectExportContext context,
            IDictionary<Guid, TCostScheduleItemType> itemsById,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById,
            IDictionary<Guid, TCostScheduleItemResultType>  resultsById,
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById,
            Action<ICostScheduleItem, TCostScheduleItemResultType, CostScheduleItemExportModel> mapCostScheduleItemCallback)
            where TCostScheduleItemType : ICostScheduleItem
            where TCostScheduleItemResultType : ICostScheduleItemCalculationResult
        {
            // The parent-to-children grouping is built once up front, so the child check for each
            // item is a lookup rather than a scan of every item.
            var itemsByParentId = itemsById.Values.ToArray().GetItemsByParentId();

            return itemsById.Values
                .Select(
                    csi => new
                    {
                        csi,
                        result = resultsById.TryGetValue(csi.Id, out var _result) ? _result : default
                    }
                )
                .Select(a => new
                {
                    a,
                    hasChildren = itemsByParentId.ContainsKey(a.csi.Id) && itemsByParentId[a.csi.Id].Any()
                })
                .Select(a => new
                {
                    a,
                    parentLineNumber = a.a.csi.ParentId != Guid.Empty ? itemsById[a.a.csi.ParentId].LineNumber : 0
                })
                .Select(a => new
                {
                    a,
                    costEstimate = costEstimatesById.TryGetValue(a.a.a.csi.CostEstimateId, out var _costEstimate)
                        ? _costEstimate
                        : null
                })
                .Select(
                    a => MapItem<ICostScheduleItem, TCostScheduleItemResultType>(
                        a.a.a.a.csi,
                        a.costEstimate,
                        a.a.a.a.result,
                        context,
                        a.a.parentLineNumber,
                        a.a.a.hasChildren,
                        mapCostScheduleItemCallback))
                .ToArray();
        }

        private CostScheduleItemExportModel MapItem<TCostScheduleItemType, TCostScheduleItemResultType>(
            TCostScheduleItemType item,
            ICostEstimate itemCostEstimate,
            TCostScheduleItemResultType result,
            ExpertProjectExportContext context,
            int parentLineNumber,
            bool hasChildren,
            Action<TCostScheduleItemType, TCostScheduleItemResultType, CostScheduleItemExportModel>
                mapCostScheduleItemCallback)
            where TCostScheduleItemType : ICostScheduleItem
            where TCostScheduleItemResultType : ICostScheduleItemCalculationResult
        {
            var model = new CostScheduleItemExportModel
            {
                Id = item.Id,
                LineNumber = item.LineNumber,
                ItemNumber = item.ItemNumber,
                Description = item.Description,
                ItemType = MapItemType((dynamic)item),
                ItemQuantity = item.Quantity,
                ItemEstimatedQuantity = item.EstimatedQuantity,
                Resource =
                    item.ResourceId.IsNotNullOrEmpty() && context.ResourceNamesById.TryGetValue(item.ResourceId.Value, out var resourceName)
                        ? resourceName
                        : string.Empty,
                ParentLineNumber = parentLineNumber,
                IsParent = hasChildren,
                ItemDuration = item.Duration,
                ItemDurationType = item.Duration == null ? string.Empty : item.DurationType.ToString(),
                IsBold = item.Bold,
                IsUnderlined = item.Underline,
                IsItalic = item.Italics,
                IsHighlighted = item.Highlight.HasValue,
                HighlightColour = item.Highlight.HasValue ? $"{item.Highlight.Value.R}, {item.Highlight.Value.G}, {item.Highlight.Value.B}" : string.Empty,
                RepresentsTotal = itemCostEstimate != null && itemCostEstimate.EstimateRepresents == EstimateRepresents.Total
            };

            // Without a result, the unit, cost totals and resource usage stay unset on the model.
            if (result != null)
            {
                if (result.IsSummation)
                {
                    // Summation rows show their formula before the description, so formula "A+B"
                    // and description "Subtotal" become "=A+B Subtotal".
                    model.Description = "=" + item.Formula + " " + model.Description;
                }
                
                model.ItemUnit = item.Unit;
                model.CostTotalLabour = result.ResourceTypeCostEstimateTotals[ResourceType.Labour];
                model.CostTotalMaterial = result.ResourceTypeCostEstimateTotals[ResourceType.Material];
                model.CostTotalPlant = result.ResourceTypeCostEstimateTotals[ResourceType.Plant];
                model.CostTotalSubcontract = result.ResourceTypeCostEstimateTotals[ResourceType.Subcontract];

                // The export has no column for the Other resource type, so its total is added to
                // the type that ConvertOtherResourceTypeTo names. With Labour 100, Other 20 and
                // Labour chosen, the result is 120, and a null total counts as 0. For any value
                // besides these four types, Other costs are left out.
                if (context.ConvertOtherResourceTypeTo == ResourceType.Labour)
                {
                    model.CostTotalLabour = model.CostTotalLabour.GetValueOrDefault() + result.ResourceTypeCostEstimateTotals[ResourceType.Other].GetValueOrDefault();
                }

                if (context.ConvertOtherResourceTypeTo == ResourceType.Material)
                {
                    model.CostTotalMaterial = model.CostTotalMaterial.GetValueOrDefault() + result.ResourceTypeCostEstimateTotals[ResourceType.Other].GetValueOrDefault();
                }

                if (context.ConvertOtherResourceTypeTo == ResourceType.Plant)
                {
                    model.CostTotalPlant = model.CostTotalPlant.GetValueOrDefault() + result.ResourceTypeCostEstimateTotals[ResourceType.Other].GetValueOrDefault();
                }

                if (context.ConvertOtherResourceTypeTo == ResourceType.Subcontract)
                {
                    model.CostTotalSubcontract = model.CostTotalSubcontract.GetValueOrDefault() + result.ResourceTypeCostEstimateTotals[ResourceType.Other].GetValueOrDefault();
                }

                model.ResourceUsage = _resourceUsageMapper
                    .MapResourceUsage(result.CostEstimateResourceUsage, context.ResourceNamesById)
                    .ToArray();
            }

            // Only direct items carry a provisional sum; overhead items leave ProvisionalSumTotal
            // unset.
            if (item is IDirectCostScheduleItem dcsi)
            {
                model.ProvisionalSumTotal = dcsi.ProvisionalSum;
            }

            // The callback runs last and still gets the result when it is null, so it must handle
            // items that have no result.
            mapCostScheduleItemCallback?.Invoke(item, result, model);
            
            return model;
        }

        /// <summary>
        /// The checks run in priority order: formula gives 4, excluded gives 3, hidden gives 2,
        /// rate-only gives 1 and anything else gives 0. A formula item that is also excluded
        /// therefore maps to 4.
        /// </summary>
        private static int MapItemType(IDirectCostScheduleItem item)
        {
            if (item.Mode == CostScheduleItemMode.Formula)
            {
                return 4;
            }

            if (item.ExcludedFromProject)
            {
                return 3;
            }

            if (item.IsHidden)
            {
                return 2;
            }

            return item.ItemType == CostScheduleItemType.RateOnly ? 1 : 0;
        }

        /// <summary>
        /// Overhead items map both exclusion and rate-only to 2, and everything else to 0.
        /// </summary>
        private static int MapItemType(IOverheadCostScheduleItem item)
        {
            if (item.ExcludedFromProject)
            {
                return 2;
            }

            return item.ItemType == CostScheduleItemType.RateOnly ? 2 : 0;
        }
    }
}
