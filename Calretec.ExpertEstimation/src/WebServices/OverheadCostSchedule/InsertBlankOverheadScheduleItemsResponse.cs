/*
 * Response to inserting blank overhead schedule items. It carries the new item ids under tag 1 and
 * overrides the base error and info lists to tag them 1000 and 1001.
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
    public class InsertBlankOverheadScheduleItemsResponse : ResponseBase
    {
        /// <summary>
        /// Each list property starts empty, so a freshly built response can be filled with Add
        /// without a null check.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> NewItemIds { get; set; } = new List<Guid>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
