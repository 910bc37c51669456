/*
 * Carries the allocation inheritance mode for the code set named by the inherited Id. protobuf-net
 * writes the enum as its underlying integer under tag 1, so changing the values of existing
 * members would change how already serialized messages read.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Command
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeSetInheritAllocationsModeRequestDto : EntityDto
    {
        public UpdateCodeSetInheritAllocationsModeRequestDto()
        {
        }

        public UpdateCodeSetInheritAllocationsModeRequestDto(Guid id, CodeSetInheritAllocationsMode inheritAllocationsMode)
        {
            Id = id;
            InheritAllocationsMode = inheritAllocationsMode;
        }

        [ProtoMember(1)]
        [DataMember]
        public CodeSetInheritAllocationsMode InheritAllocationsMode { get; set; }
    }
}
