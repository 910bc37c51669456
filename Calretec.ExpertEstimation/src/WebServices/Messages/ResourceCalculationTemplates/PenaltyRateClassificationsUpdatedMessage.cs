/*
 * Announces updated penalty rate classifications of one resource calculation template in a
 * project. It carries the template id and the updated metadata DTOs, and unlike the added and
 * removed messages its properties have public setters.
 */
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class PenaltyRateClassificationsUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer constructor; TemplateId is Guid.Empty and the list is empty.
        /// </summary>
        public PenaltyRateClassificationsUpdatedMessage()
            : base(Guid.Empty)
        { }

        public PenaltyRateClassificationsUpdatedMessage(
            Guid projectId,
            Guid templateId,
            PenaltyRateClassificationMetadataDto[] updatedPenaltyRateClassifications)
            : base(projectId)
        {
            // Sets the owning template id, which can also be changed later through its public
            // setter.
            TemplateId = templateId;
            // ToList copies the array; a null argument throws ArgumentNullException.
            UpdatedPenaltyRateClassifications = updatedPenaltyRateClassifications.ToList();
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid TemplateId { get; set; }

        /// <summary>
        /// Public setter, so the whole list can be replaced after construction. OverwriteList
        /// replaces the default on deserialization.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public List<PenaltyRateClassificationMetadataDto> UpdatedPenaltyRateClassifications { get; set; } = new List<PenaltyRateClassificationMetadataDto>();
    }
}
