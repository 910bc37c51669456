/*
 * Announces penalty rate classifications removed from one resource calculation template in a
 * project. The removed entries travel as full metadata DTOs, not just ids.
 */
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class PenaltyRateClassificationsRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer constructor; the template id and project id are Guid.Empty and Removed is
        /// empty.
        /// </summary>
        public PenaltyRateClassificationsRemovedMessage()
            : base(Guid.Empty)
        { }

        public PenaltyRateClassificationsRemovedMessage(
            Guid projectId,
            Guid templateId,
            PenaltyRateClassificationMetadataDto[] removed)
            : base(projectId)
        {
            // Sets the owning template id.
            TemplateId = templateId;
            // ToList copies the input array into a new list; passing null throws rather than
            // leaving an empty list.
            Removed = removed.ToList();
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid TemplateId { get; private set; }

        /// <summary>
        /// The private setter limits writes to the constructor and serializers. OverwriteList
        /// replaces the default list when reading.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public List<PenaltyRateClassificationMetadataDto> Removed { get; private set; } = new List<PenaltyRateClassificationMetadataDto>();
    }
}
