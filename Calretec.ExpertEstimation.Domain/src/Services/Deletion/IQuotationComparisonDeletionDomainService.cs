/*
 * Declares removal of quoters from one quotation comparison, and deletion of whole quotation
 * comparisons, in a project. Both calls take an array of lock ids alongside the list of ids to
 * remove.
 */
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IQuotationComparisonDeletionDomainService
{
    RemoveQuotersResponse RemoveQuoters(Guid projectId, Guid quotationComparisonId,
        List<Guid> quoterIdsToRemove, Guid[] lockIds);

    DeleteQuotationComparisonsResponse DeleteQuotationComparisons(Guid projectId,
        List<Guid> comparisonIdsToDelete, Guid[] lockIds);
}
