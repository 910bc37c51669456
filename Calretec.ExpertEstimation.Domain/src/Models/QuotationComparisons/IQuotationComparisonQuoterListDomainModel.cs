/*
 * The quoters of a comparison. A quoter can be added by name, cloned with a new name and notes,
 * reinserted with a given id, name, notes and factor, or removed by id along with the project id
 * and comparison name.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public interface IQuotationComparisonQuoterListDomainModel
    {
        IEnumerable<IQuotationComparisonQuoterDomainModel> Quoters { get; }

        IQuotationComparisonQuoterDomainModel AddQuoter(string quoterName);
        void RemoveQuoter(System.Guid projectId, System.Guid quoterId, string comparisonName);
        IQuotationComparisonQuoterDomainModel ReinsertQuoter(System.Guid id, string name, string notes, decimal quoterFactor);
        IQuotationComparisonQuoterDomainModel AddClonedQuoter(string name, string notes);
    }
}
