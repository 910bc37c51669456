/*
 * Announces penalty rate classifications added to one resource calculation template in a project.
 * It carries the template id and a list of metadata DTOs copied from the constructor's array.
 */
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class PenaltyRateClassificationsAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer constructor; TemplateId is Guid.Empty and Added is an empty list.
        /// </summary>
        public PenaltyRateClassificationsAddedMessage()
            : base(Guid.Empty)
        { }

        public PenaltyRateClassificationsAddedMessage(
            Guid projectId,
            Guid templateId,
            PenaltyRateClassificationMetadataDto[] added)
            : base(projectId)
        {
            // Sets the owning template id.
            TemplateId = templateId;
            // ToList makes an independent list, so later changes to the array are not seen. A null
            // array throws ArgumentNullException.
            Added = added.ToList();
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid TemplateId { get; private set; }

        /// <summary>
        /// OverwriteList replaces the empty default on deserialization instead of appending to it.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public List<PenaltyRateClassificationMetadataDto> Added { get; private set; } = new List<PenaltyRateClassificationMetadataDto>();
    }
}
