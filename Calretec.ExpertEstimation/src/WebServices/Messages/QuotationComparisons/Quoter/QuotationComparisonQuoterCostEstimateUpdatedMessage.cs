/*
 * Signals that one quoter's cost estimate in a project was updated, carrying just the quoter id;
 * the parameterless constructor leaves both ids as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoterCostEstimateUpdatedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoterCostEstimateUpdatedMessage() : base(Guid.Empty)
        {
        }

        public QuotationComparisonQuoterCostEstimateUpdatedMessage(Guid projectId, Guid quoterId)
            : base(projectId)
        {
            this.QuoterId = quoterId;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuoterId { get; set; }
    }
}
