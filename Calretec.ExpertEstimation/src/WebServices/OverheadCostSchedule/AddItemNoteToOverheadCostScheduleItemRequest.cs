/*
 * Request message that carries the ids of overhead schedule items to add a note to. Both the
 * DataContract serialiser and protobuf read it, under tag 1, and the list starts empty.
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
    public class AddItemNoteToOverheadCostScheduleItemRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();
    }
}
