/*
 * Carries a full QuotationComparisonDto for one project, deriving from
 * ProjectScopedMessageForAnEntity so the comparison's own Id is passed as the entity id alongside
 * the project id.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonMessageBase : ProjectScopedMessageForAnEntity
    {
        public QuotationComparisonMessageBase() : base(Guid.Empty, Guid.Empty)
        {
        }

        public QuotationComparisonMessageBase(Guid projectId, QuotationComparisonDto quotationComparison)
            : base(projectId, quotationComparison.Id)
        {
            QuotationComparison = quotationComparison;
        }

        [DataMember]
        [ProtoMember(1)]
        public QuotationComparisonDto QuotationComparison { get; private set; }
    }
}
