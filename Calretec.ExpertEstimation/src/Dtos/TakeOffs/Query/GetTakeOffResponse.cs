/*
 * Wraps one TakeOffDto from the WebServices.TakeOff namespace as the tag 1 payload. It is null
 * unless set, while the error and info message lists start empty.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs.Query
{
    /// <summary>
    ///  Вернуть TakeOff.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffResponse : ResponseBase
    {
        /// <summary>
        ///  Запрошенный TakeOff.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffDto TakeOff { get; set; }

        /// <summary>
        /// Overrides the base error list under tag 1000, kept apart from payload tag 1 so new
        /// payload fields can be added.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001. Like the error list, this list starts empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
