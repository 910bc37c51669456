/*
 * Prices one quote in a quotation comparison and returns its total, its per-line allocated costs
 * and its independent cost estimate result. If the quote has estimate lines, the estimate is run
 * first through the injected cost estimate calculator. Any resource it uses that also appears in
 * the context's resource dictionary raises a message and zeroes the estimate total. Each quote
 * line is then priced from rate, factors, currency and tax. Outside original-values mode, each
 * line takes a share of the estimate total, and that share is added to the quote total. Messages
 * are appended to the caller's projectMessages list, and the quote may be flagged as needing
 * reconfirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparisonCalculator
{
    public class QuotationComparisonQuoteCalculatorDomainService : DomainService, IQuotationComparisonQuoteCalculatorDomainService
    {
        private readonly ICostEstimateCalculator _costEstimateCalculator;

        public QuotationComparisonQuoteCalculatorDomainService(ICostEstimateCalculator costEstimateCalculator)
        {
            _costEstimateCalculator = costEstimateCalculator;
        }

        public IQuotationComparisonQuoteCalculationResult Calculate(IQuotationComparisonQuoteCalculationContext quoteContext,
            IQuotationComparisonQuote quote,
            ProjectMessageSource messageSource,
            List<ProjectMessage> projectMessages)
        {
            // Stays empty when the quote has no estimate lines, so its Total feeds zero into the
            // allocation and message checks below.
            var independentCostEstimateCalculationResult = new CostEstimateCalculationResult();
            var quoteCalculationResult = new QuotationComparisonQuoteCalculationResult(quote.Id);

            if (quote.IndependentCostEstimate != null && quote.IndependentCostEstimate.Lines.Any())
            {
                // The context is handed the LineResults of
                // independentCostEstimateCalculationResult, so the calculator below fills this
                // same result object.
                var icContext = GenerateCalculationContext(quoteContext, quote, messageSource, projectMessages, quote.IndependentCostEstimate, independentCostEstimateCalculationResult);

                _costEstimateCalculator.Calculate(icContext, 
                    quote.IndependentCostEstimate, 
                    independentCostEstimateCalculationResult,
                    false);

                // The query is deferred and is run once by AddRange and again by Any.
                var errrorMessages = GenerateErrorMessages(quoteContext, independentCostEstimateCalculationResult);

                projectMessages.AddRange(errrorMessages);

                if (errrorMessages.Any())
                {
                    // A zero total makes every allocated cost below zero and suppresses both
                    // allocation-percentage messages.
                    independentCostEstimateCalculationResult.Total = 0;
                }

            }

            var percentageTotals = 0m;
            // Keyed by the quote line object, so the loop below can look up each line's figures; a
            // repeated key would make ToDictionary throw.
            var quoteLineCalculations = quote.QuoteLines.ToDictionary(i => i,
                quoteLine =>
                {
                    var factor = quoteLine.Factor * quoteContext.QuoterFactor;

                    var resource = quoteContext.GetResourceById(quoteLine.QuotationResourceId);

                    var projectCurrency = quoteContext.ProjectCurrencies.FirstOrDefault(c => c.CurrencyCode == quoteLine.CurrencyCode);
                    // A currency code not found among the project currencies is treated as already
                    // in base currency (rate 1).
                    var currencyExchangeRate = (projectCurrency == null ? 1m : projectCurrency.CurrencyToBaseCurrency);

                    // Only the selected quote in original-values mode takes the resource's
                    // calculated rate, looked up by name; other quotes use the quoter's own rate
                    // converted to base currency.
                    var unitRate = quoteContext.IsOriginalValuesQuote && quote.SelectedQuote ?
                        quoteContext.CalculatedResourcesByName[resource.ResourceName].CalculatedRate :
                            quoteLine.QuotersRate * currencyExchangeRate;

                    // Example: unit rate 50, factor 2, tax 10 gives 50 × 2 × 1.1 = 110 per unit.
                    var lineRate = unitRate * factor * (1 + quoteLine.TaxImpost / 100);

                    // A null product makes both totals below fall back to 0 through the ??
                    // operator.
                    decimal? quotedFactoredQuantity = resource.QuotedQuantity*quoteLine.QuoteFactor;

                    // Unselected quotes carry their original rate adjustment into UpliftedTotals;
                    // the selected quote gets none.
                    var adjustment = quote.SelectedQuote ? 0 : quoteLine.OriginalRateAdjustment;

                    return new
                    {
                        OriginalTotals = (quotedFactoredQuantity * lineRate) ?? 0,
                        Total = lineRate,
                        UpliftedTotals = (quotedFactoredQuantity * (lineRate + adjustment)) ?? 0,
                        PercentageAllocated = quoteLine.PercentageAllocated / 100,
                        FactoredQuantity = quotedFactoredQuantity
                    };
                });

            // Original-values comparisons sum quantity-weighted totals; otherwise the uplifted
            // totals are summed, and the allocated estimate share is added further down.
            var directCostTotal = quoteLineCalculations.Sum(i => quoteContext.IsOriginalValuesQuote ? i.Value.OriginalTotals : i.Value.UpliftedTotals);

            foreach (var quoteLine in quote.QuoteLines)
            {
                // In original-values mode no line results are produced and percentageTotals stays
                // 0, so nothing from the estimate is added to the total.
                if (quoteContext.IsOriginalValuesQuote) continue;

                var lineCalculations = quoteLineCalculations[quoteLine];
                var percentageAllocated = GetPercentageAllocated(quote.AutomaticProportioning, lineCalculations.UpliftedTotals, lineCalculations.PercentageAllocated, directCostTotal);

                // A per-unit share of the estimate: total 1000, share 0.25, quantity 50 gives 5; a
                // null or zero quantity gives 0.
                var allocatedCost = lineCalculations.FactoredQuantity.IsNotNullOrZero() ?
                    independentCostEstimateCalculationResult.Total * percentageAllocated / lineCalculations.FactoredQuantity.Value :
                        0;

                quoteCalculationResult.QuoteLineCalculationResults.Add(new QuoteLineCalculationResult(quoteLine.Id, allocatedCost));

                percentageTotals += percentageAllocated;
            }


            // With automatic proportioning and a non-zero sum, the shares are each line's uplifted
            // total over that sum and so add up to 1, which adds the whole estimate total.
            directCostTotal += independentCostEstimateCalculationResult.Total * percentageTotals;

            // Any change from the previously stored total, even a small one, marks the quote as
            // not confirmed.
            if (!quoteContext.IsOriginalValuesQuote && quoteContext.PreviousQuoteTotal.HasValue && quoteContext.PreviousQuoteTotal.Value != directCostTotal)
            {
                quote.SetAsSelectedQuoteNotConfirmed();
            }

            // Exactly 1 raises neither this message nor the under-allocation one below.
            if (percentageTotals > 1 && !independentCostEstimateCalculationResult.Total.IsZero() && !quote.AutomaticProportioning)
                AddTotalPercentageAllocatedAboveOneProjectMessage(quoteContext, projectMessages);

            if (percentageTotals < 1 && !independentCostEstimateCalculationResult.Total.IsZero() && !quote.AutomaticProportioning)
                AddTotalPercentageAllocatedUnderOneProjectMessage(quoteContext, projectMessages);

            quoteCalculationResult.CostEstimateCalculationResult = independentCostEstimateCalculationResult;
            quoteCalculationResult.QuoteTotal = directCostTotal;

            // Runs after the previous-total comparison above, which may call
            // SetAsSelectedQuoteNotConfirmed on the quote.
            if (quote.SelectedQuote && !quote.SelectedQuoteConfirmed && !quoteContext.IsOriginalValuesQuote)
            {
                AddReconfirmationProjectMessage(quoteContext, projectMessages);
            }

            return quoteCalculationResult;
        }

        /// <summary>
        /// Manual mode returns the line's own fraction. Automatic mode returns the line's share of
        /// the quote total, for example 300 of 1200 gives 0.25, and 0 when the quote total is 0.
        /// </summary>
        private static decimal GetPercentageAllocated(bool automaticProportioning, decimal total, decimal percentageAllocated, decimal quoteTotal)
        {
            if (!automaticProportioning)
                return percentageAllocated;

            if (quoteTotal == 0)
                return 0m;

            return total / quoteTotal;
        }

        private static void AddTotalPercentageAllocatedAboveOneProjectMessage(IQuotationComparisonQuoteCalculationContext quoteContext, List<ProjectMessage> projectMessages)
        {
            projectMessages.Add(
                new QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage(quoteContext.QuoterName, quoteContext.QuoteComparisonName, quoteContext.QuoteComparisonId));
        }

        private static void AddTotalPercentageAllocatedUnderOneProjectMessage(IQuotationComparisonQuoteCalculationContext quoteContext, List<ProjectMessage> projectMessages)
        {
            projectMessages.Add(
                new QuotationComparisonUnderAllocatedIndependentCostEstimateProjectMessage(quoteContext.QuoterName, quoteContext.QuoteComparisonName, quoteContext.QuoteComparisonId));
        }

        private static void AddReconfirmationProjectMessage(IQuotationComparisonQuoteCalculationContext quoteContext, List<ProjectMessage> projectMessages)
        {
            projectMessages.Add(
                new QuotationComparisonChangedAndNeedsToBeConfirmedProjectMessage(quoteContext.QuoterName, quoteContext.QuoteComparisonName, quoteContext.QuoteComparisonId));
        }

        private static CostEstimateCalculationContext GenerateCalculationContext(IQuotationComparisonQuoteCalculationContext quoteContext,
            IQuotationComparisonQuote quote,
            ProjectMessageSource messageSource,
            List<ProjectMessage> projectMessages,
            ICostEstimate costEstimate, CostEstimateCalculationResult costEstimateResult)

        {

            // Each call gets a new Guid. Estimate lines are keyed by LineNumber, so a repeated
            // line number would make ToDictionary throw.
            var context = new CostEstimateCalculationContext(Guid.NewGuid(),
                quoteContext.Variables,
                quoteContext.CalculatedResourcesById,
                "Quote",
                1,
                null,
                null,
                costEstimate.Lines.ToDictionary(l => l.LineNumber),
                costEstimateResult.LineResults,
                messageSource,
                new CostEstimateLineFormulaExecutor(),
                quote.IndependentCostEstimate.Mode,
                quote.IndependentCostEstimate.EstimateRepresents,
                projectMessages,
                quoteContext.MatrixItemResultsByMatrixName);

            return context;
        }

        private static IEnumerable<ProjectMessage> GenerateErrorMessages(IQuotationComparisonQuoteCalculationContext quoteContext, CostEstimateCalculationResult costEstimateResult)
        {
            // Maps each resource id the estimate used to its calculated resource name and keeps
            // the names that are keys in the context's resource dictionary, giving one message per
            // such resource.
            var errorMessages = costEstimateResult.ResourceUsage.Resources.Select(independentCostResourceId => new
            {
                independentCostResourceId,
                resourceName = quoteContext.CalculatedResourcesById[independentCostResourceId].Name
            }).Where(a => quoteContext.GetResourceDictionary().ContainsKey(a.resourceName)).Select(a => new QuotationComparisonInvalidResourceInIndepenentCostEstimateProjectMessage(a.resourceName,
                quoteContext.QuoterName, quoteContext.QuoteComparisonName, quoteContext.QuoteComparisonId));

            return errorMessages;
        }
    }
}
