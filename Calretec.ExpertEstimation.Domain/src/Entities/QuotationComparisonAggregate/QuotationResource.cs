/*
 * Records one quoted line of a comparison under its own entity id: which resource it refers to,
 * the quantity quoted (which may be null) and its line number.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate
{
    [ProtoContract(Surrogate = typeof(QuotationResourceSurrogate))]
    public class QuotationResource : Entity, IQuotationResource
    {
        public QuotationResource()
        {
        }

        public QuotationResource(Guid id, Guid resourceId, decimal? quotedQuantity, int lineNumber)
        {
            // Id is assigned directly instead of through a base constructor argument, so the base
            // parameterless constructor runs first.
            Id = id;
            ResourceId = resourceId;
            QuotedQuantity = quotedQuantity;
            LineNumber = lineNumber;
        }

        public Guid ResourceId { get; }

        public decimal? QuotedQuantity { get; }

        public int LineNumber { get; }
    }
}
