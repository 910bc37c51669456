/*
 * Reports a new name for one quotation comparison, carrying the name and the comparison id as
 * protobuf tags 1 and 2.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonNameChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private so code must supply the project, name and comparison id; serializers can still
        /// call it, leaving the name null and the id Guid.Empty.
        /// </summary>
        private QuotationComparisonNameChangedMessage() : base(Guid.Empty)
        {
        }

        public QuotationComparisonNameChangedMessage(Guid projectId, string updatedName, Guid quotationComparisonId) : base(projectId)
        {
            UpdatedName = updatedName;
            QuotationComparisonId = quotationComparisonId;
        }

        [DataMember]
        [ProtoMember(1)]
        public string UpdatedName { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuotationComparisonId { get; private set; }
    }
}
