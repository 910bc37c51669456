/*
 * Builds spread analysis result DTOs for the root items of a project's direct cost schedule, in
 * line number order. Each DTO joins the schedule item's own fields, its calculation result when
 * one exists, and the spread result the caller supplies keyed by item id. Items with no spread
 * result keep only the base fields, and RateOnly items stop after the sell and spread values.
 * Other items also get resource and carbon quantities. For Standard items that are not
 * contributing formulas, usage from hidden lines their result references is merged in with a
 * negative factor scaled by how many times each line is referenced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class DirectCostScheduleItemSpreadResultsDtoDomainService : DomainService, IDirectCostScheduleItemSpreadResultsDtoDomainService
    {
        /// <summary>
        /// Both repositories are read once per ToDtos call, with the same project id and cache
        /// flag.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        
        public DirectCostScheduleItemSpreadResultsDtoDomainService(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
        }

        public SpreadCalculationItemResultDto[] ToDtos(
            Guid projectId,
            IDictionary<Guid, IDirectCostScheduleItemSpreadResult> spreadResultsByDirectCostScheduleItemId,
            bool doNotCache = false)
        {
            // The schedule and its results are loaded together so that the item and result
            // dictionaries used by the hidden-line helpers describe the same project.
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, doNotCache);
            var directCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId, doNotCache);
            
            // Only root items produce DTOs, but the hidden-line helpers below still search every
            // item in the schedule, root or not.
            return directCostSchedule.ItemsById.Values
                .Where(i => i.IsRoot)
                .OrderBy(l => l.LineNumber)
                .Select(item =>
                {
                    // An item with no calculation result leaves result null, which makes
                    // EstimatedRate and EstimatedTotal null and skips the quantity branches below.
                    directCostScheduleResults.ItemsById.TryGetValue(item.Id, out var result);
                    
                    var dto = new SpreadCalculationItemResultDto  
                        {
                            Id = item.Id,
                            LineNumber = item.LineNumber,
                            ItemNumber = item.ItemNumber,
                            Description = item.Description,
                            Formula = item.Formula,
                            Quantity = item.Quantity,
                            Unit = item.Unit,
                            EstimatedRate = result?.EstimatedRate,
                            EstimatedTotal = GetTotal(item.Mode, result),
                            ItemState = item.ItemState,
                            Mode = item.Mode,
                            NominationType = item.NominationType,
                            NominationValue = item.NominationValue,
                            LockedSellRate = item.LockedSellRate,
                            IsHiddenScheduleItem = item.IsHidden,
                            ReceivesOverhead = item.ReceivesOverheadSpread,
                            ReceivesMargin = item.ReceivesMarginSpread,
                            ReceivesPreAdjustment = item.ReceivesPreAdjustmentSpread,
                            ReceivesPostAdjustment = item.ReceivesPostAdjustmentSpread,
                            ReceivesRiskAndOpportunities =
                            item.ReceivesRiskAndOpportunitiesSpread,
                            ReceivesHidden = item.ReceivesHiddenItemSpread,
                            ZeroSellText = item.ZeroSellText
                        };

                    // An item missing from the caller's dictionary returns here with its sell,
                    // tax, markup, spread and quantity fields left unset.
                    spreadResultsByDirectCostScheduleItemId.TryGetValue(item.Id, out var spreadResults);
                    if (spreadResults == null)
                        return dto;

                    dto.SellRate = spreadResults.SellRate;
                    dto.SellTotal = spreadResults.SellTotal;
                    dto.SellRateIncludingTax = spreadResults.SellRateIncludingTax;
                    dto.SellTotalIncludingTax = spreadResults.SellTotalIncludingTax;
                    dto.TaxAmount = spreadResults.TaxAmount;
                    dto.EffectiveMarkup = spreadResults.EffectiveMarkup;
                    
                    // HiddenItemSpread goes through ToDictionaryWithCapacity, while the other five
                    // spreads below are assigned directly from the spread result.
                    dto.HiddenItemSpread = spreadResults.HiddenItemSpread
                        .TotalValuePerResourceType
                        .ToDictionaryWithCapacity(k => k.Key, v => v.Value);

                    dto.OverheadSpread = spreadResults.OverheadSpread.TotalValuePerResourceType;
                    dto.RiskAndOpportunitySpread = spreadResults.RiskAndOpportunitySpread.TotalValuePerResourceType;
                    dto.PreMarginAdjustmentSpread = spreadResults.PreMarginAdjustmentSpread.TotalValuePerResourceType;
                    dto.MarginSpread = spreadResults.MarginSpread.TotalValuePerResourceType;
                    dto.PostMarginAdjustmentSpread = spreadResults.PostMarginAdjustmentSpread.TotalValuePerResourceType;

                    dto.CvPercentage = spreadResults.CvPercentage;

                    // RateOnly items return with sell and spread values but without any unit or
                    // carbon factor quantities.
                    if (item.ItemType == CostScheduleItemType.RateOnly)
                        return dto;

                    // Standard, non-contributing-formula items get their own usage adjusted for
                    // referenced hidden lines. Any other item with a result uses its usage
                    // unchanged, and items without a result get no item quantities.
                    if (result != null && item.Mode == CostScheduleItemMode.Standard && item.IsContributingFormula == false)
                    {
                        // This is null when the result has no referenced lines. Both helpers then
                        // return empty lookups, so the merges below only carry the item's own
                        // usage.
                        var lineReferenceCounts = GetLineReferenceCounts(result.ReferencedLines);

                        var hiddenResourceUsage = 
                            CreateHiddenResourceUsageFromReferencedLines(
                                lineReferenceCounts,
                                directCostSchedule.ItemsById,
                                directCostScheduleResults.ItemsById);

                        var hiddenCarbonFactorUsage =
                            CreateHiddenCarbonFactorUsageFromReferencedLines(
                                lineReferenceCounts,
                                directCostSchedule.ItemsById,
                                directCostScheduleResults.ItemsById);
                        
                        // Merges the item's own unit quantities with the negatively factored
                        // hidden-line quantities into one lookup.
                        dto.ItemUnitQuantities = DictionaryExtensions
                            .MergeDecimalLookups(new IDictionary<string, decimal>[] { result.ResourceUsage.UnitQuantities, hiddenResourceUsage.UnitQuantities });

                        dto.ItemCarbonFactorQuantities = DictionaryExtensions
                            .MergeDecimalLookups(new IDictionary<Guid, decimal>[] { result.CombinedCarbonFactorUsage, hiddenCarbonFactorUsage });
                    }
                    else if (result != null)
                    {
                        dto.ItemUnitQuantities = result.ResourceUsage.UnitQuantities;
                        dto.ItemCarbonFactorQuantities = result.CombinedCarbonFactorUsage;
                    }

                    // Spread quantities are kept per resource type. Merging the values of that
                    // dictionary gives one total lookup for the item, whatever the item's mode.
                    dto.ItemUnitQuantitiesFromSpread = spreadResults.UnitQuantitiesFromSpreadPerResourceType.Values.MergeDecimalLookups();
                    dto.ItemCarbonFactorQuantitiesFromSpread = spreadResults.CarbonFactorQuantitiesFromSpreadPerResourceType.Values.MergeDecimalLookups();

                    return dto;
                })
                .ToArray();
        }
        
        private static ResourceUsage CreateHiddenResourceUsageFromReferencedLines(
            Dictionary<int, int> lineReferenceCounts,
            IDictionary<Guid, IDirectCostScheduleItem> lineNumberByItemId,
            IDictionary<Guid, IDirectCostScheduleItemCalculationResult> resultsByItemId)
        {
            var hiddenResourceUsage = new ResourceUsage();

            if (lineReferenceCounts == null)
                return hiddenResourceUsage;

            // A result counts only when it is hidden, its id is found among the schedule items,
            // and that item's line number appears in the reference counts. The middle check keeps
            // the indexer lookups from throwing.
            foreach (var result in resultsByItemId
                .Where(r => r.Value.IsHidden &&
                            lineNumberByItemId.ContainsKey(r.Value.Id) &&
                            lineReferenceCounts.ContainsKey(lineNumberByItemId[r.Value.Id].LineNumber)))
            {
                var lineNumber = lineNumberByItemId[result.Value.Id].LineNumber;
                var lineReferenceCount = lineReferenceCounts[lineNumber];
                hiddenResourceUsage.AddFactoredQuantities(new[] { result.Value.ResourceUsage }, lineReferenceCount * -1, 1, false);
            }

            return hiddenResourceUsage;
        }
        
        /// <summary>
        /// Expands inclusive ranges into a count of how many ranges cover each line. Example:
        /// ranges 3..5 and 5..6 give {3:1, 4:1, 5:2, 6:1}. A range whose Start is greater than its
        /// End adds nothing.
        /// </summary>
        private static Dictionary<int, int> GetLineReferenceCounts(Range<int>[] referencedLineNumbers)
        {
            if (referencedLineNumbers == null)
                return null;

            var lineCounts = new Dictionary<int, int>();
            foreach (var referencedLineNumberRange in referencedLineNumbers)
            {
                for (int lineNumber = referencedLineNumberRange.Start;
                    lineNumber <= referencedLineNumberRange.End;
                    lineNumber++)
                {
                    if (lineCounts.ContainsKey(lineNumber))
                        lineCounts[lineNumber]++;
                    else
                        lineCounts.Add(lineNumber, 1);
                }
            }

            return lineCounts;
        }
        
        /// <summary>
        /// This is the carbon counterpart of CreateHiddenResourceUsageFromReferencedLines. It uses
        /// the same filter, and merges each matching hidden result's CombinedCarbonFactorUsage into
        /// one lookup with the negated reference count.
        /// </summary>
        private static Dictionary<Guid, decimal> CreateHiddenCarbonFactorUsageFromReferencedLines(
            Dictionary<int, int> lineReferenceCounts,
            IDictionary<Guid, IDirectCostScheduleItem> lineNumberByItemId,
            IDictionary<Guid, IDirectCostScheduleItemCalculationResult> resultsByItemId)
        {
            var hiddenCarbonFactorUsage = new Dictionary<Guid, decimal>();

            if (lineReferenceCounts == null)
                return hiddenCarbonFactorUsage;

            foreach (var result in resultsByItemId
                .Where(r => r.Value.IsHidden &&
                            lineNumberByItemId.ContainsKey(r.Value.Id) &&
                            lineReferenceCounts.ContainsKey(lineNumberByItemId[r.Value.Id].LineNumber)))
            {
                var dcsResult = result.Value;
                var lineNumber = lineNumberByItemId[dcsResult.Id].LineNumber;
                var lineReferenceCount = lineReferenceCounts[lineNumber];
                
                hiddenCarbonFactorUsage.MergeDecimalLookups(dcsResult.CombinedCarbonFactorUsage, lineReferenceCount * -1);
            }

            return hiddenCarbonFactorUsage;
        }
        
        /// <summary>
        /// Returns null when there is no calculation result or the item is TextOnly, so text lines
        /// show no estimated total. Otherwise it returns the result's EstimatedTotal.
        /// </summary>
        private static decimal? GetTotal(
            CostScheduleItemMode mode,
            IDirectCostScheduleItemCalculationResult result)
        {
            return result != null && mode != CostScheduleItemMode.TextOnly
                ? result.EstimatedTotal
                : null;
        }
    }
}
