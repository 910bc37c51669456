/*
 * Reports renamed quoters of one quotation comparison, sending each new name keyed by id in a map
 * at tag 2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoterNameChangedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoterNameChangedMessage() : base(Guid.Empty)
        {
            // Only the parameterless path creates an empty map; the other constructor keeps
            // whatever dictionary it is handed, including null.
            this.UpdatedQuoterNameById = new Dictionary<Guid, string>();
        }

        public QuotationComparisonQuoterNameChangedMessage(
            Guid projectId, 
            Guid quotationComparisonId,
            Dictionary<Guid, string> updatedQuoterNameById)
            : base(projectId)
        {
            this.QuotationComparisonId = quotationComparisonId;
            this.UpdatedQuoterNameById = updatedQuoterNameById;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, string> UpdatedQuoterNameById { get; set; }
    }
}
