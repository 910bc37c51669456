/*
 * Reports changed factors of quoters in one quotation comparison, each quoter's new decimal factor
 * keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoterFactorChangedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoterFactorChangedMessage() : base(Guid.Empty)
        {
            // Starts empty on the parameterless path; the other constructor stores the caller's
            // map directly, so null there gives a null property.
            this.UpdatedQuoterFactorById = new Dictionary<Guid, decimal>();
        }

        public QuotationComparisonQuoterFactorChangedMessage(Guid projectId, Guid quotationComparisonId,
            Dictionary<Guid, decimal> updatedQuoterFactorById)
            : base(projectId)
        {
            this.QuotationComparisonId = quotationComparisonId;
            this.UpdatedQuoterFactorById = updatedQuoterFactorById;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, decimal> UpdatedQuoterFactorById { get; set; }
    }
}
