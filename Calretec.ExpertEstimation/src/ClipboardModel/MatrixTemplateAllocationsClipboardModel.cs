/*
 * Sealed code-allocation clipboard record that adds a matrix cost estimate template Guid and a
 * matrix Guid to what CodeAllocationClipboardModel provides.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public sealed class MatrixTemplateAllocationsClipboardModel : CodeAllocationClipboardModel
    {
        [ProtoMember(4)]
        [DataMember]
        public Guid MatrixCostEstimateTemplateId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public Guid MatrixId { get; set; }
    }
}
