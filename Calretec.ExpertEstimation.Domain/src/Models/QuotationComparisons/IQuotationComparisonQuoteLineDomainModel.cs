/*
 * One quoter's line in a quotation comparison. It combines quote line calculation fields and rate
 * source fields with comments and the original rate adjustment, supplier and resource state.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.QuotationComparison;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public interface IQuotationComparisonQuoteLineDomainModel : IHaveQuoteLineCalculationFields, IIdentifiable, IHaveRateSourceFields
    {
        string Comments { get; }
        decimal? OriginalRateAdjustment { get;  }
        string OriginalSupplier { get; }
        ResourceState? OriginalResourceState { get; }
        /// <summary>
        /// Full update: besides rate, currency, factor and tax impost, this also sets comments,
        /// percentage allocated, quoter id and quantity factor.
        /// </summary>
        void UpdateLine(
            System.Guid projectId,
            decimal newRate,
            string newCurrencyCode,
            decimal newFactor,
            decimal newTaxImpost,
            string newComments,
            decimal percentageAllocated,
            System.Guid quoterId,
            decimal quantityFactor);

        /// <summary>
        /// Shorter overload that changes only rate, currency code, factor and tax impost.
        /// </summary>
        void UpdateLine(
           System.Guid projectId,
           decimal newRate,
           string newCurrencyCode,
           decimal newFactor,
           decimal newTaxImpost);

        /// <summary>
        /// The resource state passed here is non-nullable, while the OriginalResourceState property
        /// is nullable.
        /// </summary>
        void SetOriginalValues(decimal? originalRateAdjustment, string originalSupplier, ResourceState originalResourceState);
    }
}
