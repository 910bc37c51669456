/*
 * Represents a named quotation comparison holding a quoter list, a set of quotation resources and
 * a resource lock id. The name-and-description constructor starts a new comparison with a fresh
 * lock id and empty collections. The full constructor rebuilds one from stored parts under a given
 * id.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate
{
    [ProtoContract(Surrogate = typeof(QuotationComparisonSurrogate))]
    public class QuotationComparison : Entity, IQuotationComparison
    {
        public QuotationComparison()
        {
        }

        public QuotationComparison(string name, string description)
        {
            Name = name;
            Description = description;
            // A new random lock id is made for each new comparison, whereas the rebuild
            // constructor keeps the one it is given.
            ResourceLockId = Guid.NewGuid();
            QuotationComparisonQuoterList = new QuotationComparisonQuoterList();
        }

        public QuotationComparison(Guid id, string name, string description, Guid resourceLockId, IQuotationComparisonQuoterList quotationComparisonQuoterList,
            IEnumerable<IQuotationResource> resources)
            : base(id)
        {
            Name = name;
            Description = description;
            // A null quoter list is replaced with an empty one, so QuotationComparisonQuoterList
            // is never null after this constructor.
            QuotationComparisonQuoterList = quotationComparisonQuoterList ?? new QuotationComparisonQuoterList();
            ResourceLockId = resourceLockId;

            if (resources != null)
            {
                // Resources are copied into a new list, so later changes to the caller's sequence
                // do not reach this entity. A null argument leaves the empty list from the field
                // initializer.
                _resources = new List<IQuotationResource>(resources);
            }
        }

        private readonly List<IQuotationResource> _resources = new List<IQuotationResource>();
        /// <summary>
        /// Exposes the backing list as IReadOnlyCollection, so outside code sees the count and
        /// items but has no add method.
        /// </summary>
        public IReadOnlyCollection<IQuotationResource> Resources => _resources;

        public string Name { get; }

        public string Description { get; }

        public Guid ResourceLockId { get; }

        /// <summary>
        /// The initializer gives the parameterless constructor an empty list; the other
        /// constructors overwrite it.
        /// </summary>
        public IQuotationComparisonQuoterList QuotationComparisonQuoterList { get; } = new QuotationComparisonQuoterList();
    }
}
