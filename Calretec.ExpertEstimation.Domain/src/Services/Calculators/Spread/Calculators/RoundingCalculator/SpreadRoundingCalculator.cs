/*
 * Rounds spread results into the sell rate and sell total stored on each item, and rounds the sell
 * rate of matrix items. A sell rate is rounded to the decimal places of the rounding bracket
 * matched to the item's quantity. A sell total is the rate times the quantity, rounded to a fixed
 * number of places. Locked rates are kept as they are, and items excluded from rounding keep their
 * unrounded rate and total.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator
{
    public class SpreadRoundingCalculator : ISpreadRoundingCalculator
    {
        public void CalculateRoundedItemSpreadResults(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            var quantity = itemContext.SpreadResult.Quantity;
            var nominationType = itemContext.SpreadItem.NominationType;
            var calculatedSellRate = itemContext.SpreadResult.CalculatedSellRate;
            var lockedSellRate = itemContext.SpreadItem.LockedSellRate;
            var isLockedSellRate = lockedSellRate.HasValue;
            var itemType = itemContext.SpreadItem.ItemType;

            var spreadCalculatorSettings = context.SpreadCalculatorSettings;
            var sellTotalRoundToDecimalPlaces = spreadCalculatorSettings.SellTotalRoundToDecimalPlaces;

            // The exclusion flag feeds both the rate and the total, so an excluded item gets
            // neither rounded.
            var excludedFromRounding = ExcludedFromRounding(spreadCalculatorSettings.LockedSellRatesNominatedValuesAreSubjectToRounding, isLockedSellRate, nominationType);
            var sellRate = CalculateSellRate(spreadCalculatorSettings, quantity, calculatedSellRate, lockedSellRate, excludedFromRounding, itemType);
            var sellTotal = CalculateSellTotal(quantity, sellRate, excludedFromRounding, sellTotalRoundToDecimalPlaces);

            itemContext.SpreadResult.RoundedSellRate = sellRate;
            itemContext.SpreadResult.RoundedSellTotal = sellTotal;
        }

        public void CalculateRoundedMatrixItemSellRate(Calculators.MatrixItemSellRate.IMatrixItemSellRateCalculatorItemContext itemContext, ISpreadCalculatorContext context)
        {
            // No item type is passed, so the brackets not marked rate-only are used.
            itemContext.MatrixItemSpreadResult.SellRate =
                CalculateRoundedSellRate(context.SpreadCalculatorSettings, itemContext.MatrixCostEstimateTemplate.Quantity, itemContext.CalculatedSellRate);
        }

        private static decimal CalculateRoundedSellRate(SpreadCalculatorSettings spreadCalculatorSettings, decimal quantity, decimal sellRateToRound, CostScheduleItemType? itemType = null)
        {
            // Rate-only items use the brackets marked rate-only unless the settings tell them to
            // follow the rules of contributing items; every other item uses the other brackets.
            var useRateOnlyRoundingRules = itemType == CostScheduleItemType.RateOnly && !spreadCalculatorSettings.RateOnlyItemsUseSameRoundingRulesAsContributingItems;

            var roundingBrackets = spreadCalculatorSettings.RoundingBrackets
                .Where(bracket => bracket.IsRateOnly == useRateOnlyRoundingRules)
                .OrderBy(rb => rb.ValueUpTo)
                .ToList();

            var firstBracket = roundingBrackets.FirstOrDefault();
            var lastBracket = roundingBrackets.LastOrDefault();

            // Quantities at or beyond the Int32 limits take the last or first bracket by ValueUpTo
            // instead of a search.
            var rangesLessThanInt = quantity >= Int32.MaxValue;
            var rangesGreaterThanInt = quantity <= Int32.MinValue;

            SpreadCalculatorSettingBracket roundingBracketToUse = null;
            if (rangesLessThanInt)
            {
                roundingBracketToUse = lastBracket;
            }
            else if (rangesGreaterThanInt)
            {
                roundingBracketToUse = firstBracket;
            }
            else
            {
                // The smallest bracket whose ValueUpTo is above the absolute quantity is chosen.
                // Example: with brackets up to 10 and up to 1000, quantity -50 gives the 1000
                // bracket, while quantity 5000 finds none.
                roundingBracketToUse = roundingBrackets
                    .Where(r => Math.Abs(quantity) < r.ValueUpTo)
                    .OrderBy(r => r.ValueUpTo)
                    .FirstOrDefault();
            }

            // An empty bracket list, or a quantity inside the Int32 range but above every bracket,
            // ends the calculation with this exception.
            if (roundingBracketToUse is null)
                throw new CalculationException("No default rounding bracket found");

            if (!spreadCalculatorSettings.AlwaysRoundupSellRates)
                return RoundFunction.Function(sellRateToRound, roundingBracketToUse.RoundToDecimalPlaces) ?? 0;

            return RoundupFunction.Function(sellRateToRound, roundingBracketToUse.RoundToDecimalPlaces) ?? 0;
        }

        private static decimal CalculateSellRate(SpreadCalculatorSettings spreadCalculatorSettings, decimal quantity, decimal calculatedSellRate, decimal? lockedSellRate, bool excludedFromRounding, CostScheduleItemType itemType)
        {
            // A locked rate takes precedence over everything else, so it is never bracket-rounded,
            // even when the settings make locked values subject to rounding.
            if (lockedSellRate.HasValue)
                return lockedSellRate.Value;

            if (excludedFromRounding)
                return calculatedSellRate;

            return CalculateRoundedSellRate(spreadCalculatorSettings, quantity, calculatedSellRate, itemType);
        }

        private static decimal CalculateSellTotal(decimal quantity, decimal sellRate, bool excludedFromRounding, int sellTotalRoundToDecimalPlaces)
        {
            var sellTotal = sellRate * quantity;
            // Example: a rate of 2.335 times a quantity of 3 gives 7.005, which at 2 places rounds
            // away from zero to 7.01.
            if (!excludedFromRounding)
                return Math.Round(sellTotal, sellTotalRoundToDecimalPlaces, MidpointRounding.AwayFromZero);
            return sellTotal;
        }

        private static bool ExcludedFromRounding(bool lockedSellRatesNominatedValuesAreSubjectToRounding, bool isLockedSellRate, NominationType nominationType)
        {
            // An item is excluded only when it is locked or nominated by rate or total, and the
            // setting does not make such values subject to rounding.
            return (isLockedSellRate
                || nominationType == NominationType.Rate
                || nominationType == NominationType.Total
                || nominationType == NominationType.Total)
                && !lockedSellRatesNominatedValuesAreSubjectToRounding;
        }
    }
};
