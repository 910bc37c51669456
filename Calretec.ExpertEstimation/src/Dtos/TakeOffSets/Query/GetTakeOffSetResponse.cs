/*
 * Wraps one TakeOffSetDto, which is null until assigned. TakeOffSetDto registers
 * TakeOffSetWithAttributesDto under protobuf include tag 12001, so an instance of that subclass
 * placed here keeps its attributes when sent over protobuf.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  TakeOffSet Response.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetResponse : ResponseBase
    {
        /// <summary>
        ///  Контейнер для TakeOff Set.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffSetDto TakeOffSet { get; set; }

        /// <summary>
        /// Overrides the base error list under tag 1000, away from payload tag 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001 and start as an empty list.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
