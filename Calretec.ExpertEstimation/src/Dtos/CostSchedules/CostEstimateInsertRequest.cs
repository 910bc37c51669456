/*
 * Carries a request to insert clipboard cost estimate lines into a cost schedule. The same member
 * numbering is shared by protobuf-net and DataContract serialization.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class CostEstimateInsertRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Int32 LineNumber { get; set; }

        /// <summary>
        /// A request built in code starts with an empty list rather than null, so adding lines
        /// needs no prior allocation.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public List<CostEstimateLineClipboardModel>  CostEstimateLines { get; set; } = new List<CostEstimateLineClipboardModel>();
    }
}
