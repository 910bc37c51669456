/*
 * Reports new resource types for one or more resources of a project. The ResourceType values are
 * keyed by resource id in one dictionary.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceTypeChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Starts as an empty dictionary. OverwriteList makes protobuf-net replace it wholesale
        /// with the received entries.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, ResourceType> ResourceTypesChanged { get; set; } = new Dictionary<Guid, ResourceType>();

        public ResourceTypeChangedMessage() : base(Guid.Empty)
        { }

        /// <summary>
        /// Keeps the given dictionary instance as is; the caller's later edits remain visible
        /// through the message.
        /// </summary>
        public ResourceTypeChangedMessage(Guid projectId, Dictionary<Guid, ResourceType> resourceTypesChanged)
            : base(projectId)
        {
            ResourceTypesChanged = resourceTypesChanged;
        }
    }
}
