/*
 * Reports a renamed resource calculation template in a project. Id and Name are set through public
 * setters after constructing with the project id.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class TemplateNameChangedMessage : ProjectScopedMessage
    {
        public TemplateNameChangedMessage()
        : base(Guid.Empty)
        { }

        /// <summary>
        /// Leaves Id as Guid.Empty and Name null until the caller assigns them.
        /// </summary>
        public TemplateNameChangedMessage(Guid projectId)
            : base(projectId)
        { }

        /// <summary>
        /// Id identifies the template whose name changed.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember, ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }
    }
}
