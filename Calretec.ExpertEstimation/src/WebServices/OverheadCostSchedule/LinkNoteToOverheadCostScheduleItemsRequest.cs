/*
 * Request to link one note, by id, to a list of overhead cost schedule items. Both values are
 * serialised for DataContract and protobuf under tags 1 and 2.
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
    public class LinkNoteToOverheadCostScheduleItemsRequest : IRequest, IRequestResponse
    {   
        /// <summary>
        /// If left unset, NoteId is Guid.Empty, the default value of a Guid.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid NoteId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();
    }
}
