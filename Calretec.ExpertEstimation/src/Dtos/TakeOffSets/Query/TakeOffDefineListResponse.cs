/*
 * Wraps a single TakeOffDefineListDto from the Projects DTO namespace. It has no initializer, so
 * it stays null when nothing is assigned, while the error and info lists start empty.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Define List Ответ.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffDefineListResponse : ResponseBase
    {
        /// <summary>
        ///  Контейнер для TakeOffDefineList.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffDefineListDto TakeOffDefineList { get; set; }

        /// <summary>
        /// Overrides the base error list under tag 1000, well above payload tag 1.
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
