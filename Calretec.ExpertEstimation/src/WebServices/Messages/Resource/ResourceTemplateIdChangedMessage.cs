
/*
 * Carries, for one project, the template Guid assigned to each resource, keyed by resource Guid.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class ResourceTemplateIdChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Values are Guid?, so an entry may carry null instead of a template id.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, Guid?> ResourceTemplateIds { get; set; } = new Dictionary<Guid, Guid?>();

        public ResourceTemplateIdChangedMessage()
            : base(Guid.Empty)
        { }

        public ResourceTemplateIdChangedMessage(Guid projectId, Dictionary<Guid, Guid?> resourceTemplateIds)
            : base(projectId)
        {
            ResourceTemplateIds = resourceTemplateIds;
        }
    }
}
