/*
 * Response to moving overhead cost schedule items. It carries a dictionary, keyed by item id, of
 * details for reverting the move, a flag about orphan child items, and the shared error and info
 * lists.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleMoveResponse : ResponseBase
    {
        public OverheadCostScheduleMoveResponse()
        {
            ItemProperties = new Dictionary<Guid, RevertMoveItemDetailsDto>();
        }

        /// <summary>
        /// The dictionary is stored as passed, so a null argument leaves ItemProperties null; the
        /// parameterless constructor creates an empty one instead.
        /// </summary>
        public OverheadCostScheduleMoveResponse(Dictionary<Guid, RevertMoveItemDetailsDto> itemProperties)
        {
            ItemProperties = itemProperties;
        }

        [DataMember]
        [ProtoMember(1)]
        public Dictionary<Guid, RevertMoveItemDetailsDto> ItemProperties { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// False unless the code building the response sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public bool WillLeaveOrphanChildItems { get; set; }
    }
}
