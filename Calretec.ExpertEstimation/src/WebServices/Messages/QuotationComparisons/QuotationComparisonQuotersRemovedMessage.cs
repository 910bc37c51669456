/*
 * Reports quoters removed from one quotation comparison as a list of their ids, along with the
 * comparison id.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuotersRemovedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuotersRemovedMessage() : base(Guid.Empty)
        {
            RemovedQuoterIds = new List<Guid>();
        }

        public QuotationComparisonQuotersRemovedMessage(Guid projectId, Guid quotationComparisonId, List<Guid> removedQuoterIds) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            // Keeps the given list itself, not a copy, so a null list yields a null property and
            // later edits to it show up in the message.
            RemovedQuoterIds = removedQuoterIds;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<Guid> RemovedQuoterIds { get; set; }
    }
}
