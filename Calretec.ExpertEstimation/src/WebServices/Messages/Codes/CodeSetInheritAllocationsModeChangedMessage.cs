/*
 * Reports that a code set's inherit-allocations mode changed. It carries the code-set id and the
 * new enum value, both assigned after constructing with the project id.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetInheritAllocationsModeChangedMessage : ProjectScopedMessage
    {
        public CodeSetInheritAllocationsModeChangedMessage() : base(Guid.Empty) { }

        public CodeSetInheritAllocationsModeChangedMessage(Guid projectId) : base(projectId) { }

        [DataMember]
        [ProtoMember(1)]
        public Guid CodeSetId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public CodeSetInheritAllocationsMode InheritAllocationsMode { get; set; }
    }
}
