/*
 * Clones a quoter within a quotation comparison of a project and returns a response.
 */
using System;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IQuotationCloningDomainService
    {
        CloneQuoterResponse CloneQuoter(Guid projectId, Guid quotationComparisonId, Guid quoterToCloneId);
    }
}
