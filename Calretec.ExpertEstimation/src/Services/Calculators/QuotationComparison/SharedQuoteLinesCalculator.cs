/*
 * Computes the results of every quote line of one quoter in a quotation comparison and writes them
 * back onto each line model. A first pass turns each line into interim values: factored quantity,
 * combined factor, rates in resource and base currency, and a base-currency total. The sum of
 * those totals is needed before any line's share is known, so a second pass then allocates the
 * independent cost estimate by share and spreads each allocation over the line's quantity as a
 * rate adjustment. Finally it asks the injected rate calculator for the final rate.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.Resource;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
    public sealed class SharedQuoteLinesCalculator : ISharedQuoteLinesCalculator, IAmAQuotationComparisonCalculatorDependency
    {
        private readonly IResourceCalculatedRateResultCalculator _resourceCalculatedRateResultCalculator;

        public SharedQuoteLinesCalculator(IResourceCalculatedRateResultCalculator resourceCalculatedRateResultCalculator)
        {
            _resourceCalculatedRateResultCalculator = resourceCalculatedRateResultCalculator;
        }

        public void Calculate(ISharedQuoteLinesCalculatorContext context)
        {
            // Results are keyed by line Id so the second pass can look each line up again. A line
            // whose resource is missing throws here, which stops the run before any line is
            // updated.
            var interimResults = context.QuoteLineCalculationModels.ToDictionaryWithCapacity(quoteLine => quoteLine.Id, quoteLine => CalculateQuoteLine(context, quoteLine));

            // Sum of the base-currency totals, e.g. lines at 300 and 100 give 400. This is the
            // denominator for automatic proportioning.
            var total = interimResults.Values.Sum(i => i.CalculatedTotal);

            foreach (var quoteLine in context.QuoteLineCalculationModels)
            {
                var interimQuoteLine = interimResults[quoteLine.Id];

                // The quoter named "Original Values" gets no share of the independent cost
                // estimate. Its percentage and allocation are 0, and its adjustment is the interim
                // PreliminaryAdjustment, which CalculateQuoteLine always sets to 0.
                var percentageAllocated = context.IsOriginalValuesQuoter ? 0m : GetPercentageAllocatedForQuoteLine(context.AutomaticallyProportion, interimQuoteLine.CalculatedTotal, interimQuoteLine.PercentageAllocated, total);
                // The allocation is the estimate times the share, e.g. 1000 × 0.75 = 750.
                var independentCostEstimateAllocated = context.IsOriginalValuesQuoter ? 0m : context.IndependentCostEstimateValue * percentageAllocated;
                var independentRateAdjustment = context.IsOriginalValuesQuoter ? interimQuoteLine.PreliminaryAdjustment : GetIndependentRateAdjustmentForQuoteLine(independentCostEstimateAllocated, interimQuoteLine);

                var calculatedRate = _resourceCalculatedRateResultCalculator.CalculateCalculatedRate(interimQuoteLine.QuotersRate, interimQuoteLine.CurrencyExchangeRate, interimQuoteLine.Factor, interimQuoteLine.TaxImpost, independentRateAdjustment);
                // FactoredQuantity is nullable, so this product can be null; the ?? 0 below stores
                // 0 in that case.
                var calculatedTotal = calculatedRate * interimQuoteLine.FactoredQuantity;

                // The first total passed is the interim base-currency total before any adjustment.
                // The last is the total from the adjusted rate.
                quoteLine.UpdateResults(
                    interimQuoteLine.CalculatedRateInBaseCurrency,
                    interimQuoteLine.CalculatedRateInResourceCurrency,
                    interimQuoteLine.CalculatedTotal,
                    percentageAllocated,
                    independentRateAdjustment,
                    interimQuoteLine.FactoredQuantity ?? 0,
                    interimQuoteLine.EffectiveFactor,
                    independentCostEstimateAllocated,
                    calculatedRate,
                    calculatedTotal ?? 0
                );
            }
        }

        /// <summary>
        /// Builds the first-pass values for one line from its own data, the quoter's factor and its
        /// currency only, so nothing here depends on the other lines.
        /// </summary>
        private QuoteLineInterimResults CalculateQuoteLine(ISharedQuoteLinesCalculatorContext context, QuotationComparisonQuoteLineCalculationModel quoteLine)
        {
            var quoteResource = context.GetQuoteResourceForId(quoteLine.QuotationResourceId);
            if (quoteResource == null)
            {
                throw new QuotationComparisonQuoteResourceNotFoundException(quoteLine.QuotationResourceId) ;
            }
            // GetValueOrDefault treats a missing quoted quantity as 0.
            var factoredQuantity = quoteResource.QuotedQuantity.GetValueOrDefault() * quoteLine.QuantityFactor;

            // The quoter-wide factor times the line's own factor, e.g. 1.1 × 0.9 = 0.99. This one
            // value is stored both as Factor and as EffectiveFactor.
            var factor = context.Quoter.QuoterFactor * quoteLine.Factor;

            var currency = context.GetCurrency(quoteLine.CurrencyCode);
            var baseCurrencyRate = currency.CurrencyToBaseCurrency;

            var calculatedRateInResourceCurrency = _resourceCalculatedRateResultCalculator.CalculateResourceCurrencyRate(quoteLine.QuotersRate, factor, quoteLine.TaxImpost);
            // The base-currency rate also applies CurrencyToBaseCurrency, so Calculate can sum the
            // totals of lines quoted in different currencies.
            var calculatedRateInBaseCurrency = _resourceCalculatedRateResultCalculator.CalculateResourceCurrencyRateInBaseCurrency(quoteLine.QuotersRate, baseCurrencyRate, factor, quoteLine.TaxImpost);

            return new QuoteLineInterimResults(
                calculatedRateInBaseCurrency * factoredQuantity,
                calculatedRateInBaseCurrency,
                calculatedRateInResourceCurrency,
                quoteLine.QuotersRate,
                factor,
                quoteLine.TaxImpost,
                0,
                currency.CurrencyToBaseCurrency,
                quoteLine.PercentageAllocated,
                factoredQuantity,
                factor
            );
        }

        /// <summary>
        /// Spreads the line's allocation over its factored quantity, e.g. 750 over 15 units gives
        /// 50 per unit. When the IsNotNullOrZero check fails, it returns 0 and does no division.
        /// </summary>
        private static decimal GetIndependentRateAdjustmentForQuoteLine(decimal independentCostEstimateValue, QuoteLineInterimResults values)
        {
            return values.FactoredQuantity.IsNotNullOrZero() ? independentCostEstimateValue / values.FactoredQuantity.Value : 0;
        }

        /// <summary>
        /// Here total is one line's base-currency total and quoteTotal is the sum over all lines.
        /// Without automatic proportioning, the line's stored PercentageAllocated is returned as
        /// is.
        /// </summary>
        private static decimal GetPercentageAllocatedForQuoteLine(bool automaticProportioning, decimal total, decimal percentageAllocated, decimal quoteTotal)
        {
            if (!automaticProportioning)
                return percentageAllocated;

            // A zero sum would otherwise throw DivideByZeroException, and a zero line gets 0
            // either way.
            if (quoteTotal == 0 || total == 0)
                return 0;

            // E.g. 300 / 400 = 0.75. The result is a fraction, not a percent, because it
            // multiplies the estimate directly.
            return total / quoteTotal;
        }

        /// <summary>
        /// Holds the immutable first-pass values for one line, which the second pass in Calculate
        /// reads.
        /// </summary>
        private sealed class QuoteLineInterimResults
        {
            public decimal CalculatedTotal { get; }

            public decimal CalculatedRateInBaseCurrency { get; }

            public decimal CalculatedRateInResourceCurrency { get; }
            public decimal QuotersRate { get; }

            public decimal Factor { get; }

            public decimal TaxImpost { get; }

            public decimal PreliminaryAdjustment { get; }

            public decimal CurrencyExchangeRate { get; }

            public decimal PercentageAllocated { get; }

            public decimal? FactoredQuantity { get; }

            public decimal EffectiveFactor { get; }

            public QuoteLineInterimResults(decimal calculatedTotal, decimal calculatedRateInBaseCurrency, decimal calculatedRateInResourceCurrency, decimal quotersRate, decimal factor, decimal taxImpost, decimal preliminaryAdjustment, decimal currencyExchangeRate, decimal percentageAllocated, decimal? factoredQuantity, decimal effectiveFactor)
            {
                CalculatedTotal = calculatedTotal;
                CalculatedRateInBaseCurrency = calculatedRateInBaseCurrency;
                CalculatedRateInResourceCurrency = calculatedRateInResourceCurrency;
                QuotersRate = quotersRate;
                Factor = factor;
                TaxImpost = taxImpost;
                PreliminaryAdjustment = preliminaryAdjustment;
                CurrencyExchangeRate = currencyExchangeRate;
                PercentageAllocated = percentageAllocated;
                FactoredQuantity = factoredQuantity;
                EffectiveFactor = effectiveFactor;
            }
        }
    }
}
