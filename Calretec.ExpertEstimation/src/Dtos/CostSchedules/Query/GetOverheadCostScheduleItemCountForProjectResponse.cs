/*
 * Returns the number of overhead cost schedule items for a project, with error and info message
 * lists from ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
    [ProtoContract]
    [DataContract]
    public class GetOverheadCostScheduleItemCountForProjectResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public int OverheadCostItemCount { get; set; }

        /// <summary>
        /// Overrides the base message lists so they carry protobuf tags 1000 and 1001 and start as
        /// empty lists.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
