/*
 * Serializable response that carries only the base error and info message lists, re-declared under
 * protobuf tags 1000 and 1001 and initialized empty.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Dtos;

    using ProtoBuf;

    using Shared;

    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleItemRevertCostEstimateLinesPasteResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
