/*
 * Announces resource calculation templates removed from a project. The removed templates travel as
 * full DTOs in a list filled after construction.
 */
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class TemplatesRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Used by serializers; the project id is Guid.Empty.
        /// </summary>
        public TemplatesRemovedMessage() : base(Guid.Empty)
        { }

        /// <summary>
        /// Sets only the project id; Removed starts empty for the caller to fill.
        /// </summary>
        public TemplatesRemovedMessage(Guid projectId) : base(projectId)
        { }

        /// <summary>
        /// OverwriteList replaces the empty default on deserialization, and the public setter
        /// allows swapping in a whole list.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<ResourceCalculationTemplateDto> Removed { get; set; } = new List<ResourceCalculationTemplateDto>();
    }
}
