/*
 * Reports a new description for one penalty rate classification within a project, carrying the
 * classification id and the text.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class PenaltyRateClassificationDescriptionChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer constructor; the project id is Guid.Empty and both properties keep their
        /// defaults.
        /// </summary>
        public PenaltyRateClassificationDescriptionChangedMessage()
            : base(Guid.Empty)
        { }

        public PenaltyRateClassificationDescriptionChangedMessage(
            Guid projectId,
            Guid classificationId,
            string description)
            : base(projectId)
        {
            // Both values can only be set here or by a serializer, because the setters are
            // private.
            ClassificationId = classificationId;
            Description = description;
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid ClassificationId { get; private set; }

        /// <summary>
        /// Tag 2 fixes Description's position on the wire; keep the tag numbers as they are.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(2)]
        public string Description { get; private set; }
    }
}
