/*
 * Request naming the item notes whose links are to be removed and the overhead schedule items
 * involved. The ids travel as two separate lists under protobuf tags 1 and 2, and both lists start
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class RemoveLinkToOverheadCostScheduleItemNotesRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ItemNoteIds { get; set; } = new List<Guid>();

        [DataMember]
        [ProtoMember(2)]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();
    }
}
