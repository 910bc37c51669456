/*
 * Reports a new description for one quotation comparison in a project, carrying the comparison id
 * and the replacement text. It can be built only through the three-argument constructor or by a
 * serializer.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class QuotationComparisonDescriptionChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private so application code cannot create an instance without ids. protobuf-net can
        /// still reach it, and the project id starts as Guid.Empty.
        /// </summary>
        private QuotationComparisonDescriptionChangedMessage() : base(Guid.Empty) { }
        public QuotationComparisonDescriptionChangedMessage(Guid projectId, Guid quotationComparisonId, string updatedDescription)
            : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            UpdatedDescription = updatedDescription;
        }

        /// <summary>
        /// Tags 1 and 2 fix the protobuf field order, so renumbering them breaks compatibility with
        /// existing senders and receivers.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1)] public Guid QuotationComparisonId { get; private set; }
        [DataMember, ProtoBuf.ProtoMember(2)] public string UpdatedDescription { get; private set; }
    }
}
