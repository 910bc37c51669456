/*
 * One quoter in a quotation comparison. It holds notes, a quoter factor, selection and
 * confirmation flags, quote lines, an independent cost estimate and an automatic proportioning
 * flag, and it also provides rate source lines. Its state is read-only and changes through
 * methods. Several of these take both the project and comparison ids, and lines are added,
 * reinserted or removed one resource at a time.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public interface IQuotationComparisonQuoterDomainModel : IHaveRateSourceLines, IIdentifiable
    {
        string Notes { get; }
        decimal QuoterFactor { get; }
        bool SelectedQuote { get; }
        bool SelectedQuoteConfirmed { get; }
        IEnumerable<IQuotationComparisonQuoteLineDomainModel> QuoteLines { get; }
        ICostEstimateDomainModel IndependentCostEstimate { get; }
        bool AutomaticProportioning { get; }

        bool IsOriginalValuesQuoter { get; }

        void RenameQuoter(System.Guid projectId, System.Guid comparisonId, string name);
        void UpdateNotes(System.Guid projectId, System.Guid comparisonId, string notes);
        void UpdateFactor(System.Guid projectId, System.Guid comparisonId, decimal factor);
        /// <summary>
        /// Unlike the confirmation setters below, the selection setters take no ids.
        /// </summary>
        void SetAsSelectedQuote();
        void SetAsNotSelectedQuote();
        void SetAsSelectedQuoteConfirmed(System.Guid projectId, System.Guid comparisonId);
        void SetAsSelectedQuoteNotConfirmed(System.Guid projectId, System.Guid comparisonId);
        /// <summary>
        /// Takes a calculation mode and cost estimate line DTOs, together with the project and
        /// quoter ids.
        /// </summary>
        void ResetCostEstimateLines(System.Guid projectId, CostEstimateCalculationMode mode, ICollection<CostEstimateLineDto> lines, System.Guid quoterId);
        void SetAutomaticPortioned(bool automatic);

        /// <summary>
        /// Lines can be added from an existing line model or, in the next overload, from a resource
        /// id, currency code and quoter id; both return the resulting line model.
        /// </summary>
        IQuotationComparisonQuoteLineDomainModel AddLine(IQuotationComparisonQuoteLineDomainModel line);
        IQuotationComparisonQuoteLineDomainModel AddLine(System.Guid resourceId, string currencyCode, System.Guid quoterId);
        /// <summary>
        /// This add path also records the quoter's rate together with the original rate adjustment,
        /// supplier and resource state.
        /// </summary>
        IQuotationComparisonQuoteLineDomainModel AddLineForOriginalValuesQuoter(System.Guid resourceId, string currencyCode, System.Guid quoterId, decimal quotersRate, decimal originalRateAdjustment, string originalSupplier, ResourceState originalResourceState);
        /// <summary>
        /// Reinsertion takes every line value explicitly, and here the original rate adjustment and
        /// resource state are nullable.
        /// </summary>
        IQuotationComparisonQuoteLineDomainModel ReinsertLine(System.Guid resourceId, decimal quotersRate, string currencyCode, decimal factor, decimal taxImpost, string comments, decimal percentageAllocated, System.Guid quoterId, decimal quantityFactor, decimal? originalRateAdjustment, string originalSupplier, ResourceState? originalResourceState);
        /// <summary>
        /// Finds the line by quote resource id and returns a bool.
        /// </summary>
        bool RemoveLine(System.Guid projectId, System.Guid quoteResourceId);
        /// <summary>
        /// The formula update accepts any enumerable of lines, while the resource update below
        /// needs a read-only collection.
        /// </summary>
        void UpdateCostEstimateLineFormulas(System.Guid projectId, IEnumerable<ICostEstimateLine> lines);
        void UpdateCostEstimateLineResources(System.Guid projectId, IReadOnlyCollection<ICostEstimateLine> lines);
    }
}
