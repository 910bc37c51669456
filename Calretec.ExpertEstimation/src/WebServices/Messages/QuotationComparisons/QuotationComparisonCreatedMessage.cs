/*
 * Announces that a quotation comparison was created in a project, carrying the new comparison's
 * DTO beside the inherited project id. The class is marked for both DataContract and protobuf-net
 * serialization.
 */
using Calretec.ExpertEstimation.Dtos.Quotations;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class QuotationComparisonCreatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Parameterless constructor for serializers: the project id is Guid.Empty and
        /// QuotationComparison stays null.
        /// </summary>
        public QuotationComparisonCreatedMessage() : base (Guid.Empty)
        { }

        public QuotationComparisonCreatedMessage(Guid projectId, QuotationComparisonDto quotationComparison)
            : base(projectId)
        {
            this.QuotationComparison = quotationComparison;
        }

        /// <summary>
        /// Tag 1 is the protobuf-net wire number, so keep it stable for peers that already read
        /// this message.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1)]
        public QuotationComparisonDto QuotationComparison { get; private set; }
    }
}
