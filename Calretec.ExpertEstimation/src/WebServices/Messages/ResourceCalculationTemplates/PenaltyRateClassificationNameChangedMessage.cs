/*
 * Reports a renamed penalty rate classification within a project, carrying the classification id
 * and the new name.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class PenaltyRateClassificationNameChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Used by serializers; the project id is Guid.Empty.
        /// </summary>
        public PenaltyRateClassificationNameChangedMessage()
            : base(Guid.Empty)
        { }

        public PenaltyRateClassificationNameChangedMessage(
            Guid projectId,
            Guid classificationId,
            string name)
            : base(projectId)
        {
            // Both members have private setters, so the constructor and the serializer are the
            // only writers.
            ClassificationId = classificationId;
            Name = name;
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid ClassificationId { get; private set; }

        /// <summary>
        /// Tag 2 identifies Name on the protobuf wire and must stay stable.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(2)]
        public string Name { get; private set; }
    }
}
