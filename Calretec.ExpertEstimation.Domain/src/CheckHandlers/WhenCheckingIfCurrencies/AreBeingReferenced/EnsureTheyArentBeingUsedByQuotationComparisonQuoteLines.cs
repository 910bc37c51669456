/*
 * Adds one failure to a currency AreBeingReferencedCheck for each requested currency code that
 * appears on a quote line of any quotation comparison in the project. Codes are gathered from
 * every comparison, quoter and quote line into one set, which is then intersected with the
 * requested codes.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Currencies;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfCurrencies.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByQuotationComparisonQuoteLines : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;

        public EnsureTheyArentBeingUsedByQuotationComparisonQuoteLines(
            IQuotationComparisonControllerService quotationComparisonControllerService)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            // Flattening comparisons, then quoters, then quote lines into a HashSet keeps each
            // code once and makes each membership test cheap.
            var quoteLineCurrencyCodes = _quotationComparisonControllerService.GetForRead(check.ProjectId, false)
                .SelectMany(quotationComparison => quotationComparison.QuoterList.Quoters.SelectMany(quoter => quoter.QuoteLines))
                .Select(quoteLine => quoteLine.CurrencyCode).ToHashSet();

            // Intersect yields distinct codes in the order of check.CurrencyCodes, so requesting
            // USD, EUR, USD with only USD on quote lines gives a single USD failure.
            foreach (var currencyCode in check.CurrencyCodes.Intersect(quoteLineCurrencyCodes))
            {
                check.Failures.Add("Cannot delete currency code " + currencyCode + " as it is in use on a Quotation Comparison Quote Line.");
            }
        }
    }
}
