/*
 * Signals that a resource template calendar in a project was updated. It carries no data beyond
 * the inherited project id, so receivers must reload whatever they need.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceTemplateCalendarUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Used by serializers; the project id is Guid.Empty.
        /// </summary>
        public ResourceTemplateCalendarUpdatedMessage()
            : base(System.Guid.Empty)
        { }

        public ResourceTemplateCalendarUpdatedMessage(System.Guid projectId)
            : base(projectId)
        { }
    }
}
