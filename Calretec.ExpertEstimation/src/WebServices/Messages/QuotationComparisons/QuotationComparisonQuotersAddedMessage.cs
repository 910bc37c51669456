/*
 * Reports quoters added to one quotation comparison, sending their full QuoterDto entries with the
 * comparison id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuotersAddedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuotersAddedMessage() : base(Guid.Empty)
        {
            // Only this parameterless path sets an empty default; the other constructor keeps the
            // caller's list by reference, even when null.
            NewQuoters = new List<QuoterDto>();
        }

        public QuotationComparisonQuotersAddedMessage(Guid projectId, Guid quotationComparisonId, List<QuoterDto> newQuoters) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            NewQuoters = newQuoters;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<QuoterDto> NewQuoters { get; set; }
    }
}
