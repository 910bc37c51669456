/*
 * Carries one quotation comparison through protobuf-net: its identity, name, description, resource
 * lock id, quoter list and quoted resources. The quoter list is handled by
 * QuotationComparisonQuoterListSurrogate's operators and each resource by
 * QuotationResourceSurrogate's, so this class only assembles the pieces in constructor order. A
 * null comparison converts to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuotationComparisonSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public Guid ResourceLockId { get; }

        /// <summary>
        /// The nested surrogate for the quoter list may be null. In that case the reverse
        /// conversion passes a null quoter list to the entity.
        /// </summary>
        [ProtoMember(5)]
        public QuotationComparisonQuoterListSurrogate QuotationComparisonQuoterList { get; }

        [ProtoMember(6)]
        public List<QuotationResourceSurrogate> Resources { get; }

        /// <summary>
        /// Only Resources is pre-created. QuotationComparisonQuoterList stays null until it is set.
        /// </summary>
        public QuotationComparisonSurrogate()
        {
            Resources = new List<QuotationResourceSurrogate>();
        }

        public QuotationComparisonSurrogate(Guid id, string name, string description, Guid resourceLockId,
            QuotationComparisonQuoterListSurrogate quotationComparisonQuoterList, List<QuotationResourceSurrogate> resources)
        {
            Id = id;
            Name = name;
            Description = description;
            ResourceLockId = resourceLockId;
            QuotationComparisonQuoterList = quotationComparisonQuoterList;
            Resources = resources;
        }

        public static implicit operator QuotationComparisonSurrogate(QuotationComparison value)
        {
            // The cast yields a QuotationComparisonQuoterList, which the constructor's
            // QuotationComparisonQuoterListSurrogate parameter then takes through that surrogate's
            // implicit operator. Resources are first cast from their interface to
            // QuotationResource, so another IQuotationResource implementation throws
            // InvalidCastException.
            return value == null ? null : new QuotationComparisonSurrogate(
                value.Id,
                value.Name,
                value.Description,
                value.ResourceLockId,
                (QuotationComparisonQuoterList)value.QuotationComparisonQuoterList,
                value.Resources.Select(i => (QuotationResourceSurrogate)(QuotationResource)i).ToList());
        }

        public static implicit operator QuotationComparison(QuotationComparisonSurrogate value)
        {
            // Here the same cast runs the quoter list surrogate's operator in the other direction,
            // so a null surrogate list gives a null QuotationComparisonQuoterList. Missing
            // resources become an empty list typed by IQuotationResource.
            return value == null ? null : new QuotationComparison(
                value.Id,
                value.Name,
                value.Description,
                value.ResourceLockId,
                (QuotationComparisonQuoterList)value.QuotationComparisonQuoterList,
                (value.Resources ?? new List<QuotationResourceSurrogate>())
                    .Select<QuotationResourceSurrogate, IQuotationResource>(i => (QuotationResource)i)
                    .ToList());
        }
    }
}
