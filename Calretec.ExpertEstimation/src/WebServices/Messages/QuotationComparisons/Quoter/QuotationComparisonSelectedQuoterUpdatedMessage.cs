/*
 * Reports which quoter is now selected in one quotation comparison; it has only a ProtoContract,
 * so only protobuf-net serializes it.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter
{
    [ProtoContract]
    public sealed class QuotationComparisonSelectedQuoterUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private parameterless constructor for protobuf-net, which can call non-public
        /// constructors; both ids stay Guid.Empty until read.
        /// </summary>
        private QuotationComparisonSelectedQuoterUpdatedMessage() : base(Guid.Empty)
        {
        }

        public QuotationComparisonSelectedQuoterUpdatedMessage(Guid projectId, Guid quotationComparisonId,
            Guid newSelectedQuoterId)
            : base(projectId)
        {
            this.QuotationComparisonId = quotationComparisonId;
            this.NewSelectedQuoterId = newSelectedQuoterId;
        }
        
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [ProtoMember(2)]
        public Guid NewSelectedQuoterId { get; set; }
    }
}
