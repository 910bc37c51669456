/*
 * Announces resource calculation templates added to a project as a list of full template DTOs,
 * filled after construction.
 */
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class TemplatesAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer constructor; Added starts empty from its initializer.
        /// </summary>
        public TemplatesAddedMessage() : base(Guid.Empty)
        { }

        /// <summary>
        /// Assigns a fresh empty list, so the caller adds the new templates to Added afterwards.
        /// </summary>
        public TemplatesAddedMessage(Guid projectId) : base(projectId)
        {
            Added = new List<ResourceCalculationTemplateDto>();
        }

        /// <summary>
        /// OverwriteList makes the deserialized list replace the default rather than extend it.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<ResourceCalculationTemplateDto> Added { get; set; } = new List<ResourceCalculationTemplateDto>();
    }
}
