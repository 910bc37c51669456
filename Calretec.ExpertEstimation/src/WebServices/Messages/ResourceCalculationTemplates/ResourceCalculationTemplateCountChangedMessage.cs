/*
 * Tells receivers whether a project currently has any resource calculation templates, as a flag
 * rather than a count.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceCalculationTemplateCountChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer constructor; HasTemplates defaults to false.
        /// </summary>
        public ResourceCalculationTemplateCountChangedMessage() : base(System.Guid.Empty)
        { }

        /// <summary>
        /// hasTemplates is true when the project has at least one template.
        /// </summary>
        public ResourceCalculationTemplateCountChangedMessage(System.Guid projectId, bool hasTemplates)
            : base(projectId)
        {
            HasTemplates = hasTemplates;
        }

        /// <summary>
        /// A private setter keeps the flag fixed after construction outside serialization.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1)]
        public bool HasTemplates { get; private set; }
    }
}
