/*
 * Calculates a result for every enabled margin and keys it by margin Id. Both public paths first
 * check that the Ids are unique. They then compute the margins on total cost from the context and
 * base the contract value margins on the basic contract value plus the sum of those margins. The
 * combined path grosses up once with the summed contract value percentage and shares the result
 * out; the individual path grosses up each margin on its own. Total cost results and contract
 * value results go into the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
    public class RegularMarginCalculator : IRegularMarginCalculator
    {
        /// <summary>
        /// A concrete instance is created by each calculator rather than supplied from outside.
        /// </summary>
        private readonly IMarginTypeCalculators _marginTypeCalculators = new MarginTypeCalculators();
        
        public IDictionary<Guid, RegularMarginCalculatorResult> CombineContractValueMargins(IRegularMarginCalculatorContext context)
        {
            var enabledMargins = context.MarginSettings;
            
            // Duplicate Ids must be rejected first, because Dictionary.Add below would throw on a
            // repeated key.
            ThrowIfNotUniqueMarginIds(enabledMargins);

            var contractValueMargins = GetContractValueMargins(enabledMargins);
            
            // Rejects contract value percentages that sum to one or more; such a sum would make
            // the gross-up divisor zero or negative.
            ThrowIfContractValueMarginsMoreThanOneHundredPercentInternal(contractValueMargins);

            var marginResultsById = new Dictionary<Guid, RegularMarginCalculatorResult>();
            
            var totalCostMarginTotal = CalculateTotalCostMargins(context, enabledMargins, marginResultsById);
            var totalContractValuePercentage = contractValueMargins.Sum(m => m.Percentage);
            var fixedTotalCosts = context.BasicContractValue + totalCostMarginTotal;
            
            // Example: a basic contract value of 800, total cost margins of 100, and percentages
            // 0.1 and 0.2 give a base of 900 and 900 / 0.7 − 900 ≈ 385.71. This is split into
            // about 128.57 and 257.14.
            var totalContractValueMargin = totalContractValuePercentage == decimal.One
                ? decimal.Zero
                : _marginTypeCalculators.CalculateContractValueMargin(totalContractValuePercentage, fixedTotalCosts);
            
            foreach (var margin in contractValueMargins)
            {
                var marginResult = _marginTypeCalculators.CalculateCombinedMarginOnContractValue(totalContractValuePercentage, totalContractValueMargin, margin);
                
                marginResultsById.Add(margin.Id, marginResult);
            }
            
            return marginResultsById;
        }

        public IDictionary<Guid, RegularMarginCalculatorResult> IndividuallyCalculateContractValueMargins(IRegularMarginCalculatorContext context)
        {
            var enabledMargins = context.MarginSettings;

            ThrowIfNotUniqueMarginIds(enabledMargins);

            var contractValueMargins = GetContractValueMargins(enabledMargins);

            ThrowIfContractValueMarginsMoreThanOneHundredPercent(contractValueMargins);

            // The capacity is the count of all enabled margins, since each margin gets exactly one
            // entry.
            var marginResultsById = new Dictionary<Guid, RegularMarginCalculatorResult>(enabledMargins.Count);

            var totalCostMarginTotal = CalculateTotalCostMargins(context, enabledMargins, marginResultsById);

            // Each margin is grossed up alone on the same base. With a base of 900, 0.1 gives 100
            // and 0.2 gives 225, a total of 325 against about 385.71 when combined.
            foreach (var margin in contractValueMargins)
            {
                var marginResult = _marginTypeCalculators.CalculateIndividualMarginOnContractValue(context.BasicContractValue, totalCostMarginTotal, margin);
                
                marginResultsById.Add(margin.Id, marginResult);
            }

            return marginResultsById;
        }

        private decimal CalculateTotalCostMargins(IRegularMarginCalculatorContext marginCalcContext, IReadOnlyCollection<IProjectMargin> enabledMargins, Dictionary<Guid, RegularMarginCalculatorResult> marginResultsById)
        {
            var totalCostMarginTotal = default(decimal);

            foreach (var margin in enabledMargins)
            {
                // Every margin not on contract value goes to the total cost calculator, which
                // throws NotSupportedException for any type it does not handle.
                if (margin.CalculationType != MarginCalculationType.OnContractValue)
                {
                    var marginResult = _marginTypeCalculators.CalculateMarginOnTotalCost(marginCalcContext, margin);
                    
                    // Only Total is added to the sum, and for the escalation type it includes
                    // escalation.
                    totalCostMarginTotal += marginResult.Total;
                    
                    // Fills the caller's dictionary as a side effect, so the contract value
                    // entries are added after these.
                    marginResultsById.Add(margin.Id, marginResult);
                }
            }

            return totalCostMarginTotal;
        }
        
        /// <summary>
        /// Available error checking for usage outside of the calculation layer.
        /// </summary>
        public static void ThrowIfContractValueMarginsMoreThanOneHundredPercent<TMargin>(TMargin[] margins) where TMargin: IProjectMargin
        {
            // Filters to the contract value margins first, so that callers may pass every margin
            // unfiltered.
            var contractValueMargins = GetContractValueMargins(margins);
            
            ThrowIfContractValueMarginsMoreThanOneHundredPercentInternal(contractValueMargins);
        }
        
        private static void ThrowIfNotUniqueMarginIds<TMargin>(IReadOnlyCollection<TMargin> enabledMargins) where TMargin: IProjectMargin
        {
            // Any Id group with more than one member means a duplicate.
            if (enabledMargins.GroupBy(m => m.Id).Any(g => g.Count() > 1))
            {
                throw new ExpertEstimationException("Margin cannot be calculated for two margins with the same Id.");
            }
        }

        private static TMargin[] GetContractValueMargins<TMargin>(IReadOnlyCollection<TMargin> margins) where TMargin : IProjectMargin
        {
            return margins.Where(m => m.CalculationType == MarginCalculationType.OnContractValue).ToArray();
        }

        private static void ThrowIfContractValueMarginsMoreThanOneHundredPercentInternal<TMargin>(TMargin[] contractValueMargins) where TMargin : IProjectMargin
        {
            // A sum equal to one is rejected as well, and an empty array sums to zero and passes.
            if (contractValueMargins.Sum(m => m.Percentage) >= decimal.One)
            {
                throw new ExpertEstimationException($"Margin(s) based on '{MarginCalculationType.OnContractValue.ToDescription()}' cannot equal or exceed a combined total of 100%.");
            }
        }
    }
}
