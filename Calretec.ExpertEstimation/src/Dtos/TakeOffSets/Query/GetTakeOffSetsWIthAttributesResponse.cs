/*
 * Returns take-off sets together with their attributes. Each TakeOffSetWithAttributesDto extends
 * TakeOffSetDto with an Attributes list built from the domain set's attribute items. The subclass
 * is also declared on TakeOffSetDto through protobuf include tag 12001.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Метаданные TakeOff и набор атрибутов.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetsWIthAttributesResponse : ResponseBase
    {
        /// <summary>
        ///  Список TakeOffSets.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<TakeOffSetWithAttributesDto> TakeOffSets { get; set; } = new List<TakeOffSetWithAttributesDto>();

        /// <summary>
        /// Overrides the base error list under tag 1000, apart from payload tag 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001. This list is created empty, the same as the error list.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
