/*
 * Adds warning project messages to a quoter's calculation context when checks on that quoter fail.
 * The checks cover an allocated percentage above or below one, a selected quote not yet confirmed,
 * quote lines with a zero factored quantity, and calculated-rate lines with a zero rate. Each
 * method returns early when nothing applies; otherwise it appends to
 * quoterContext.ProjectMessages, the only state these methods change. The two line-level checks
 * build a lookup from comparison resource Id to line number and base resource name, so each
 * message can point at a line. A quote line whose resource is missing from that lookup fails with
 * an exception.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison
{
    public class QuotationComparisonCalculatorProjectMessageGenerator :
        IQuotationComparisonCalculatorProjectMessageGenerator, IAmAQuotationComparisonCalculatorDependency
    {
        /// <summary>
        /// Warns when the quoter's allocated percentage exceeds one, unless the cost estimate total
        /// is zero or the quoter uses automatic proportioning. Example: 1.05 passes the first test
        /// and adds the message, while 1.00 returns. A null percentage makes the lifted comparison
        /// false, so null never causes the early return on its own.
        /// </summary>
        public void AddTotalPercentageAllocatedAboveOneProjectMessage(
            IQuotationComparisonQuoterCalculationContext quoterContext,
            decimal? totalPercentageAllocated,
            CostEstimateCalculationResult costEstimateResult)
        {
            if (
                totalPercentageAllocated <= decimal.One ||
                costEstimateResult.Total.IsZero() ||
                quoterContext.Quoter.AutomaticProportioning)
            {
                return;
            }

            quoterContext.ProjectMessages.Add(new QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage(quoterContext.Quoter.Name, quoterContext.QuotationComparisonCalculationModel.Name, quoterContext.QuotationComparisonCalculationModel.Id, quoterContext.Quoter.Id));
        }

        /// <summary>
        /// Mirrors the over-allocation check: 0.95 adds the under-allocated message and 1.00
        /// returns. The same zero-total and automatic-proportioning exemptions apply, and a null
        /// percentage again does not return early by itself.
        /// </summary>
        public void AddTotalPercentageAllocatedUnderOneProjectMessage(
            IQuotationComparisonQuoterCalculationContext quoterContext,
            decimal? totalPercentageAllocated,
            CostEstimateCalculationResult costEstimateResult)
        {
            if (
                totalPercentageAllocated >= decimal.One ||
                costEstimateResult.Total.IsZero() ||
                quoterContext.Quoter.AutomaticProportioning)
            {
                return;
            }

            quoterContext.ProjectMessages.Add(new QuotationComparisonUnderAllocatedIndependentCostEstimateProjectMessage(quoterContext.Quoter.Name, quoterContext.QuotationComparisonCalculationModel.Name, quoterContext.QuotationComparisonCalculationModel.Id, quoterContext.Quoter.Id));
        }

        /// <summary>
        /// Asks for reconfirmation only when the quote is selected and not yet confirmed, and only
        /// for a quoter other than the original-values quoter.
        /// </summary>
        public void AddReconfirmationProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext)
        {
            if (quoterContext.Quoter.IsOriginalValuesQuoter ||
                quoterContext.Quoter.SelectedQuote == false ||
                quoterContext.Quoter.SelectedQuoteConfirmed)
            {
                return;
            }

            quoterContext.ProjectMessages.Add(new QuotationComparisonChangedAndNeedsToBeConfirmedProjectMessage(quoterContext.Quoter.Name, quoterContext.QuotationComparisonCalculationModel.Name, quoterContext.QuotationComparisonCalculationModel.Id, quoterContext.Quoter.Id));
        }

        /// <summary>
        /// Adds one message per quote line whose FactoredQuantity IsZero, naming the line's
        /// comparison resource by line number and base resource name.
        /// </summary>
        public void AddFactoredQuantityZeroProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext)
        {
            var quoteLinesWithFactoredQuantityZero = quoterContext.Quoter.QuoteLines
                .Where(quoteLine => quoteLine.FactoredQuantity.IsZero())
                .ToArray();

            // Returning here also skips building the resource lookup when no line qualifies.
            if (quoteLinesWithFactoredQuantityZero.Any() == false)
            {
                return;
            }



            // The lookup is keyed by comparison resource Id. A resource whose ResourceId is absent
            // from BaseResourcesById is named "Unknown" instead of failing.
            var comparisonResource = quoterContext.QuotationComparisonCalculationModel.ComparisonResources.ToDictionaryWithCapacity(
                quotationResource => quotationResource.Id,
                quotationResource => new
                {
                    LineNumber = quotationResource.LineNumber,
                    ResourceName = quoterContext.BaseResourcesById.TryGetValue(quotationResource.ResourceId,
                        out var baseResource)
                        ? baseResource.Name
                        : "Unknown"
                });


            // Select is lazy, so the not-found exception below is thrown while AddRange enumerates
            // the messages, not at this line.
            var quoteLineFactoredQuantityZeroProjectMessages = quoteLinesWithFactoredQuantityZero
                .Select(quoteLine =>
                {
                    // A quote line that points at a resource outside the comparison is treated as
                    // an error, not skipped.
                    if (comparisonResource.TryGetValue(quoteLine.QuotationResourceId, out var comparisonResult) == false)
                    {
                        throw new QuotationComparisonQuoteResourceNotFoundException(quoteLine.QuotationResourceId);
                    }

                    return new QuotationComparisonQuoteLineFactoredQuantityZeroProjectMessage(
                        comparisonResult.LineNumber,
                        comparisonResult.ResourceName,
                        quoterContext.Quoter.Name,
                        quoterContext.QuotationComparisonCalculationModel.Name,
                        quoterContext.QuotationComparisonCalculationModel.Id,
                        quoterContext.Quoter.Id,
                        quoteLine.Id);
                });

            quoterContext.ProjectMessages.AddRange(quoteLineFactoredQuantityZeroProjectMessages);
        }

        /// <summary>
        /// Has the same shape as the factored-quantity check, but selects lines whose rate source
        /// IsCalculatedRateSource and whose QuotersRate equals decimal.Zero. The rate test uses ==
        /// rather than IsZero.
        /// </summary>
        public void AddCalculatedRateZeroProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext)
        {
            var quoteLinesWithCalculatedRateZero = quoterContext.Quoter.QuoteLines
                .Where(quoteLine => quoteLine.IsCalculatedRateSource() && quoteLine.QuotersRate == decimal.Zero)
                .ToArray();

            if (quoteLinesWithCalculatedRateZero.Any() == false)
            {
                return;
            }

            // The lookup is rebuilt here with the same "Unknown" fallback for resource names.
            var comparisonResource = quoterContext.QuotationComparisonCalculationModel.ComparisonResources.ToDictionaryWithCapacity(
                quotationResource => quotationResource.Id,
                quotationResource => new
                {
                    LineNumber = quotationResource.LineNumber,
                    ResourceName = quoterContext.BaseResourcesById.TryGetValue(quotationResource.ResourceId,
                        out var baseResource)
                        ? baseResource.Name
                        : "Unknown"
                });


            var quoteLineCalculatedRateZeroProjectMessages = quoteLinesWithCalculatedRateZero
                .Select(quoteLine =>
                {
                    if (comparisonResource.TryGetValue(quoteLine.QuotationResourceId, out var comparisonResult) == false)
                    {
                        throw new QuotationComparisonQuoteResourceNotFoundException(quoteLine.QuotationResourceId);
                    }

                    return new QuotationComparisonQuoteLineCalculatedRateZeroProjectMessage(
                        comparisonResult.LineNumber,
                        comparisonResult.ResourceName,
                        quoterContext.Quoter.Name,
                        quoterContext.QuotationComparisonCalculationModel.Name,
                        quoterContext.QuotationComparisonCalculationModel.Id,
                        quoterContext.Quoter.Id,
                        quoteLine.Id);
                });

            // As above, messages are produced, and any not-found exception is thrown, only while
            // AddRange enumerates the lazy Select.
            quoterContext.ProjectMessages.AddRange(quoteLineCalculatedRateZeroProjectMessages);
        }
    }
}
