/*
 * Reports a changed description of a resource calculation template in a project. Only the project
 * id goes through the constructor, while Id and Description are set afterwards.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class TemplateDescriptionChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Used by serializers; the project id is Guid.Empty.
        /// </summary>
        public TemplateDescriptionChangedMessage()
        : base(Guid.Empty)
        { }

        public TemplateDescriptionChangedMessage(Guid projectId)
            : base(projectId)
        { }

        /// <summary>
        /// The template id must be assigned after construction, since no constructor takes it.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember, ProtoBuf.ProtoMember(2)]
        public string Description { get; set; }
    }
}
