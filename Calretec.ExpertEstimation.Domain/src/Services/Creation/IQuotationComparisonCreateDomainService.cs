/*
 * Creates and re-inserts quotation comparisons and the quoters inside them.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IQuotationComparisonCreateDomainService
    {
        /// <summary>
        /// Returns a dto directly, while the other three methods return response types.
        /// </summary>
        QuotationComparisonDto CreateComparison(Guid projectId);

        ReinsertQuotationComparisonsResponse ReinsertQuotationComparisons(
            Guid projectId,
            IEnumerable<QuotationComparisonReinsertModel> reinsertModels
        );

        /// <summary>
        /// Quoter operations take the comparison id to scope the quoters.
        /// </summary>
        AddQuoterResponse CreateQuoter(Guid projectId, Guid quoteComparisonId);

        ReinsertQuotersResponse ReinsertQuoters(
            Guid projectId,
            Guid quoteComparisonId,
            IEnumerable<QuotationComparisonQuoterReinsertModel> reinsertModels
        );
    }
}
