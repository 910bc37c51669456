/*
 * Carries the resource code allocations for one project and one code set, as a list of DTOs plus
 * the code set's Guid.
 */
using Calretec.ExpertEstimation.Dtos.Codes;

using ProtoBuf;

using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class ResourceCodeAllocationUpdateMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public System.Collections.Generic.List<ResourceCodeAllocationDto> ResourceCodeAllocations { get; set; }=new System.Collections.Generic.List< ResourceCodeAllocationDto>();

        public ResourceCodeAllocationUpdateMessage()
            : base(Guid.Empty)
        { }

        public ResourceCodeAllocationUpdateMessage(Guid projectId, Guid codeSetId, ResourceCodeAllocationDto[] resourceCodeAllocations)
            : base(projectId)
        {
            CodeSetId = codeSetId;
            // ToList copies the array, so later changes to the caller's array do not reach the
            // message; a null array throws ArgumentNullException.
            ResourceCodeAllocations = resourceCodeAllocations.ToList();
        }

        /// <summary>
        /// Tag 2 is fixed here even though the property is declared after the list with tag 1.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public Guid CodeSetId { get; set; }
    }
}
