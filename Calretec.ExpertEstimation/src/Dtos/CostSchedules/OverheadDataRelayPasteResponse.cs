/*
 * Returns the outcome of an overhead data relay paste. It carries the cost estimate and child item
 * paste responses, each keyed by target schedule item id, plus the undoable operation id and the
 * error and info messages.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class OverheadDataRelayPasteResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, OverheadCostScheduleCostEstimatePasteResponse> CostEstimateResponsesByTargetScheduleItemId { get; set; } = new();

        [ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, OverheadCostScheduleItemPasteResponse> ChildScheduleItemPasteResponsesByTargetScheduleItemId { get; set; } = new();

        [ProtoMember(3)]
        [DataMember]
        public Guid UndoableOperationId { get; set; }
        
        /// <summary>
        /// Overriding the base message lists gives them this type's own tags 1000 and 1001 and
        /// starts them as empty lists.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new();
        
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new();
    }
}
