/*
 * Response to adding overhead schedule items. It returns the new item ids under protobuf tag 1,
 * along with the error and info message lists, which it overrides from the response base so they
 * get serialisation tags.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;


namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class AddOverheadScheduleItemsResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> NewItemIds { get; set; } = new List<Guid>();

        /// <summary>
        /// Tags 1000 and 1001 must stay distinct from tag 1 above, because one protobuf contract
        /// cannot repeat a tag.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
