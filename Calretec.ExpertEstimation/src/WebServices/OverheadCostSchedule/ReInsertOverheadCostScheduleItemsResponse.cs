/*
 * Response to re-inserting overhead cost schedule items. It returns the inserted ids, reasons a
 * delete was rejected and an optional undoable operation id, and it implements a re-insert
 * response interface from the CostSchedule namespace.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class ReInsertOverheadCostScheduleItemsResponse : ResponseBase, IReinsertCostScheduleItemResponse
    {
        /// <summary>
        /// Declared first but tagged 3; protobuf identifies fields by tag, not by declaration
        /// order. Null means no id was set, which is distinct from Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Guid? UndoableOperationId { get; set; }

        [DataMember]
        [ProtoMember(1)]
        public List<string> ReasonsWhyDeleteWasRejected { get; set; } = new List<string>();

        [DataMember]
        [ProtoMember(2)]
        public List<Guid> InsertedIds { get; set; } = new List<Guid>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
