/*
 * Turns direct cost schedule items into report rows for a submission schedule, pairing each item
 * with its calculation result and spread result by Id. MapSubmissionScheduleItems filters the
 * items and hands each one to MapSubmissionScheduleItem, which copies item fields, takes sell
 * figures from the spread result and builds per-resource-type sell totals through the private
 * helpers. Those totals are built first and then scaled to include tax from the same spread
 * result, so the tax-inclusive map is always derived from the pre-tax one. When an item has no
 * spread result, its sell fields stay null and the unit quantity and carbon lookups are not filled
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class SubmissionScheduleItemReportDtoService : DomainService, ISubmissionScheduleItemReportDtoService
    {
        #region Public 

        public SubmissionScheduleItemReportDto[] MapSubmissionScheduleItems(
            IEnumerable<IDirectCostScheduleItem> directCostScheduleItems,
            IEnumerable<IDirectCostScheduleItemCalculationResult> results,
            IDictionary<Guid, SpreadCalculationItemResultDto> spreadResults,
            FormattingDto formattingSettings)
        {
            // Only items that are in the project, root and visible become rows, so every row from
            // this path has IsExcluded false. SingleOrDefault throws if two results share an
            // item's Id, and it scans the whole result list once per item.
            return directCostScheduleItems
                .Where(i => !i.ExcludedFromProject && i.IsRoot && !i.IsHidden)
                .Select(i => MapSubmissionScheduleItem(i,
                                                       results.SingleOrDefault(r => r.Id == i.Id),
                                                       spreadResults.ContainsKey(i.Id) ? spreadResults[i.Id] : null,
                                                       formattingSettings))
                .ToArray();
        }

        public SubmissionScheduleItemReportDto MapSubmissionScheduleItem(IDirectCostScheduleItem directCostScheduleItem,
                                                                         IDirectCostScheduleItemCalculationResult calculationResult,
                                                                         SpreadCalculationItemResultDto spreadResult,
                                                                         FormattingDto formattingSettings)
        {
            // Built before the DTO because both ResourceTypeSellTotals and the tax-inclusive
            // totals below come from this one map.
            IDictionary<ResourceType, decimal> markedUpResourceTypeValues = CreateMarkedUpResourceTypeValues(calculationResult, spreadResult);
            // The casts to Dictionary succeed because both private helpers create Dictionary
            // instances; a helper returning another IDictionary type would throw
            // InvalidCastException here. Mode goes through GetMode while IsTextOnly reads the raw
            // Mode, so a contributing formula item can show Standard yet still be text only.
            // Rate-only items get a null Quantity.
            var dto = new SubmissionScheduleItemReportDto {
                Id = directCostScheduleItem.Id,
                Description = directCostScheduleItem.Description,
                LineNumber = directCostScheduleItem.LineNumber,
                ItemNumber = directCostScheduleItem.ItemNumber,
                ItemType = directCostScheduleItem.ItemType,
                Mode = GetMode(directCostScheduleItem),
                Quantity = directCostScheduleItem.ItemType == CostScheduleItemType.RateOnly ? null : directCostScheduleItem.Quantity,
                Unit = directCostScheduleItem.Unit,
                SellRate = spreadResult?.SellRate,
                SellTotal = spreadResult?.SellTotal,
                SellRateIncludingTax = spreadResult?.SellRateIncludingTax,
                SellTotalIncludingTax = spreadResult?.SellTotalIncludingTax,
                CvPercentage = spreadResult?.CvPercentage,
                ResourceTypeSellTotals = (Dictionary<ResourceType, decimal>)markedUpResourceTypeValues,
                ResourceTypeSellTotalsIncludingTax = (Dictionary<ResourceType, decimal>)CreateMarkedUpResourceTypeValuesIncludingTax(markedUpResourceTypeValues, spreadResult),
                IsSummation = calculationResult != null && calculationResult.IsSummation,
                IsTextOnly = directCostScheduleItem.Mode == CostScheduleItemMode.TextOnly,
                ZeroSellText = directCostScheduleItem.ZeroSellText,
                IsExcluded = directCostScheduleItem.ExcludedFromProject,
                IsBold = directCostScheduleItem.Bold,
                IsItalics = directCostScheduleItem.Italics,
                IsUnderlined = directCostScheduleItem.Underline,
                Highlight = (SerializableColor)GetHighlight(directCostScheduleItem, calculationResult, formattingSettings),
                HasPreceedingPageBreak = directCostScheduleItem.HasPrecedingPageBreak,
                UserDefinedColumnValues = directCostScheduleItem.UserColumnValues?.ToDictionary(k => k.Key, v => v.Value) ?? new Dictionary<Guid, string>(),
            };
            // Without a spread result the row keeps its null sell figures and the two lookups
            // below are left unset.
            if (spreadResult == null)
            {
                return dto;
            }
            // A fresh dictionary receives the item's own unit quantities first and those from
            // spread second; how matching keys combine is decided by MergeDecimalLookups.
            var unitQuantities = new Dictionary<string, decimal>();
            if (spreadResult.ItemUnitQuantities != null)
            {
                unitQuantities.MergeDecimalLookups(spreadResult.ItemUnitQuantities);
            }
            if (spreadResult.ItemUnitQuantitiesFromSpread != null)
            {
                unitQuantities.MergeDecimalLookups(spreadResult.ItemUnitQuantitiesFromSpread);
            }
            dto.UnitQuantities = unitQuantities;
            // Carbon factor totals are gathered the same way, keyed by factor Id, with the item's
            // own quantities merged before the spread quantities.
            var carbonFactorTotals = new Dictionary<Guid, decimal>();
            if (spreadResult.ItemCarbonFactorQuantities != null)
            {
                carbonFactorTotals.MergeDecimalLookups(spreadResult.ItemCarbonFactorQuantities);
            }
            if (spreadResult.ItemCarbonFactorQuantitiesFromSpread != null)
            {
                carbonFactorTotals.MergeDecimalLookups(spreadResult.ItemCarbonFactorQuantitiesFromSpread);
            }
            dto.CarbonFactorTotals = carbonFactorTotals;
            return dto;
        }

        #endregion

        #region Private

        /// <summary>
        /// Precedence: the line's own colour wins; failing that, a summation result takes
        /// formatting.SumHighlight; otherwise the result is null. formatting is only read in the
        /// summation case, so a null formatting throws only then.
        /// </summary>
        private Color? GetHighlight(IDirectCostScheduleItem line, IDirectCostScheduleItemCalculationResult lineResult, FormattingDto formatting)
        {
            Color? highlight = line.Highlight;
            if (highlight.HasValue)
            {
                return line.Highlight;
            }
            if (lineResult != null && lineResult.IsSummation)
            {
                return formatting.SumHighlight;
            }
            return null;
        }
        
        /// <summary>
        /// Splits the tax-inclusive sell total across resource types in the same proportions as the
        /// pre-tax values. Example: a resource value of 200 with SellTotal 1000 and
        /// SellTotalIncludingTax 1200 gives 200 / 1000 * 1200 = 240. If the spread result is
        /// missing, the tax total is null or the SellTotal check fails, the map is empty rather
        /// than zero-filled.
        /// </summary>
        private IDictionary<ResourceType, decimal> CreateMarkedUpResourceTypeValuesIncludingTax(IDictionary<ResourceType, decimal> markedUpResourceTypeValues,
                                                                                                SpreadCalculationItemResultDto spreadResult)
        {
            var markedUpResourceTypeValuesIncludingTax = new Dictionary<ResourceType, decimal>();
            if (spreadResult == null)
            {
                return markedUpResourceTypeValuesIncludingTax;
            }
            // SellTotal.Value is the divisor in the loop, so this check on it must pass before any
            // division happens.
            if (spreadResult.SellTotalIncludingTax != null && spreadResult.SellTotal.IsNotNullOrZero())
            {
                foreach (ResourceType resourceType in markedUpResourceTypeValues.Keys)
                {
                    markedUpResourceTypeValuesIncludingTax[resourceType] = (markedUpResourceTypeValues[resourceType] / spreadResult.SellTotal.Value)
                                                                         * spreadResult.SellTotalIncludingTax.Value;
                }
            }
            return markedUpResourceTypeValuesIncludingTax;
        }

        /// <summary>
        /// Seeds every non-group resource type with zero so the map has the same keys even without
        /// a calculation or spread result. Only contributing items then add their base totals plus
        /// each spread layer. Example: labour with base 100, overhead spread 10 and margin spread 5
        /// ends at 115.
        /// </summary>
        private IDictionary<ResourceType, decimal> CreateMarkedUpResourceTypeValues(IDirectCostScheduleItemCalculationResult calculationResult, SpreadCalculationItemResultDto spreadResult)
        {
            Dictionary<ResourceType, decimal> result = Constants.CommonConstants.NonGroupResourceTypes.ToDictionary(t => t, v => decimal.Zero);
            if (calculationResult == null)
            {
                return result;
            }
            if (spreadResult == null)
            {
                return result;
            }
            if (calculationResult.ItemType == CostScheduleItemType.Contributing)
            {
                // Null totals in the calculation result count as zero before being added.
                AppendSpreadAmountToResourceTypeValues(result, calculationResult.ResourceTypeTotals.ToDictionary(k => k.Key, v => v.Value ?? decimal.Zero));
                AppendSpreadAmountToResourceTypeValues(result, spreadResult.HiddenItemSpread);
                AppendSpreadAmountToResourceTypeValues(result, spreadResult.OverheadSpread);
                AppendSpreadAmountToResourceTypeValues(result, spreadResult.RiskAndOpportunitySpread);
                AppendSpreadAmountToResourceTypeValues(result, spreadResult.PreMarginAdjustmentSpread);
                AppendSpreadAmountToResourceTypeValues(result, spreadResult.MarginSpread);
                AppendSpreadAmountToResourceTypeValues(result, spreadResult.PostMarginAdjustmentSpread);
            }
            return result;
        }

        /// <summary>
        /// Adds each amount onto the running totals, skipping the Group type and creating any key
        /// not yet present; a null lookup adds nothing.
        /// </summary>
        private void AppendSpreadAmountToResourceTypeValues(Dictionary<ResourceType, decimal> resTypeResults, IDictionary<ResourceType, decimal> resourceTypeSpreadAmounts)
        {
            if (resourceTypeSpreadAmounts == null)
            {
                return;
            }
            foreach (KeyValuePair<ResourceType, decimal> kvp in resourceTypeSpreadAmounts)
            {
                if (kvp.Key == ResourceType.Group) continue;
                if (!resTypeResults.ContainsKey(kvp.Key))
                {
                    resTypeResults.Add(kvp.Key, decimal.Zero);
                }
                resTypeResults[kvp.Key] += kvp.Value;
            }
        }

        /// <summary>
        /// Contributing formula items are reported as Standard whatever their stored Mode.
        /// </summary>
        private CostScheduleItemMode GetMode(IDirectCostScheduleItem scheduleItem)
        {
            if (scheduleItem.IsContributingFormula)
            {
                return CostScheduleItemMode.Standard;
            }
            return scheduleItem.Mode;
        }

        #endregion

    }
}
