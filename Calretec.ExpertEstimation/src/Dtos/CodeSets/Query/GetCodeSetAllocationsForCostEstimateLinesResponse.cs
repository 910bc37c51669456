/*
 * Returns the requested allocations as a code-schedule clipboard model, plus error and info
 * message lists. The message lists override ResponseBase members and use tags 1000 and 1001, which
 * keeps them clear of payload tag 1.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCodeSetAllocationsForCostEstimateLinesResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public CodeScheduleClipboardModel ClipboardModel { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
