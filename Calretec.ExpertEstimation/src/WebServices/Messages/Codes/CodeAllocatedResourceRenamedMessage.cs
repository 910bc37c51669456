/*
 * Broadcasts, for one project, the resource code allocations rebuilt after an allocated resource
 * was renamed.
 */
using Calretec.ExpertEstimation.Dtos.Codes;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    /// <summary>
    /// Carries the rebuilt resource allocations of the codes (of any code set) whose allocated
    /// resource was renamed.
    /// </summary>
    [DataContract, ProtoContract]
    public sealed class CodeAllocatedResourceRenamedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initializer's empty list on deserialization
        /// instead of appending the received items to it.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public List<ResourceCodeAllocationDto> ResourceCodeAllocations { get; set; } = new List<ResourceCodeAllocationDto>();

        public CodeAllocatedResourceRenamedMessage()
            : base(Guid.Empty)
        { }

        public CodeAllocatedResourceRenamedMessage(Guid projectId, ResourceCodeAllocationDto[] resourceCodeAllocations)
            : base(projectId)
        {
            // ToList copies the array, so later changes to the caller's array do not reach the
            // message; a null array gives an empty list.
            ResourceCodeAllocations = resourceCodeAllocations?.ToList() ?? new List<ResourceCodeAllocationDto>();
        }
    }
}
