/*
 * Carries a quotation comparison whose value changed; like QuotationComparisonMessageBase it
 * passes the comparison's Id as the entity id, but its property has a public setter.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonValueChangedMessage : ProjectScopedMessageForAnEntity
    {
        public QuotationComparisonValueChangedMessage() : base(Guid.Empty, Guid.Empty)
        {
        }

        public QuotationComparisonValueChangedMessage(Guid projectId, QuotationComparisonDto quotationComparison)
            : base(projectId, quotationComparison.Id)
        {
            QuotationComparison = quotationComparison;
        }

        [DataMember]
        [ProtoMember(1)]
        public QuotationComparisonDto QuotationComparison { get; set; }
    }
}
