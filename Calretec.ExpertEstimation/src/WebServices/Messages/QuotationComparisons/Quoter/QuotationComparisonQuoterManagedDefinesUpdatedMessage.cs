/*
 * Reports updated managed defines for one quoter of one quote, carrying the whole
 * ManagedDefineListDto along with both ids.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoterManagedDefinesUpdatedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoterManagedDefinesUpdatedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Parameter order quoteId, quoterId matches tags 1 and 2; both are Guids, so swapped
        /// arguments still compile and mix the two ids up.
        /// </summary>
        public QuotationComparisonQuoterManagedDefinesUpdatedMessage(
            Guid projectId, Guid quoteId, Guid quoterId, ManagedDefineListDto managedDefines)
            : base(projectId)
        {
            this.QuoteId = quoteId;
            this.QuoterId = quoterId;
            this.ManagedDefines = managedDefines;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuoteId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; set; }

        /// <summary>
        /// Has no initializer, so it is null after the parameterless constructor until a value is
        /// read or assigned.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public ManagedDefineListDto ManagedDefines { get; set; }
    }
}
