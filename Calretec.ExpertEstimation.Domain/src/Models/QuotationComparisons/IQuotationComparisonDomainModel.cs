/*
 * A quotation comparison with a name, description, quoter list, compared resources and a resource
 * lock id. Its properties are read-only, and every change goes through a method that takes the
 * project id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public interface IQuotationComparisonDomainModel : IIdentifiable
    {
        string Name { get; }
        string Description { get; }
        IQuotationComparisonQuoterListDomainModel QuoterList { get; }
        IEnumerable<IQuotationComparisonResourceDomainModel> Resources { get; }
        Guid ResourceLockId { get; }

        void SetName(Guid projectId, string name);
        void SetDescription(Guid projectId, string description);
        void ResetSelectedQuoter(Guid projectId, Guid quoterId);
        /// <summary>
        /// Besides the resources to add, this takes the project base currency and the base
        /// resources keyed by id.
        /// </summary>
        void AddQuotationResources(Guid projectId, IQuotationComparisonResourceDomainModel[] quotationResources, string projectBaseCurrency, Dictionary<Guid, IBaseResource> resources);
        /// <summary>
        /// Returns a QuotationComparisonResourceReinsertModel array for the resources removed.
        /// </summary>
        QuotationComparisonResourceReinsertModel[] RemoveQuotationResources(Guid projectId, IEnumerable<IQuotationComparisonResourceDomainModel> resources);
    }
}
