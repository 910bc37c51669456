/*
 * Project-scoped message carrying a list of carbon allocation DTOs for resources.
 */
using Calretec.ExpertEstimation.Dtos.Resources;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class ResourceCarbonProfileAllocationsChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public List<ResourceCarbonAllocationDto> ResourceCarbonAllocations { get; set; } = new List<ResourceCarbonAllocationDto>();

        /// <summary>
        /// With no access modifier this constructor is private, so outside code cannot call it;
        /// callers use the public constructor and then fill the list through its public setter.
        /// </summary>
        ResourceCarbonProfileAllocationsChangedMessage()
            : base(Guid.Empty)
        {
        }

        public ResourceCarbonProfileAllocationsChangedMessage(Guid projectId)
            : base(projectId)
        {
        }
    }
}
