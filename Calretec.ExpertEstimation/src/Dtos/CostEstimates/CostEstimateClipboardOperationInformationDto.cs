/*
 * Carries a pasted cost estimate clipboard model through protobuf, data contract and binary
 * serialization, with a flag saying whether the paste operation recurs.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class CostEstimateClipboardOperationInformationDto
    {
        [ProtoMember(1)]
        [DataMember]
        public CostEstimateClipboardModel PastedItem { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool IsRecurringOperation { get; set; }
    }
}
