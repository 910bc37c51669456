/*
 * Response for re-inserting schedule items. It returns rejection reasons as text, the ids that
 * were inserted, an optional undo operation id and the inherited message lists.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class ReInsertDirectCostScheduleItemsResponse:ResponseBase, IReinsertCostScheduleItemResponse
    {
        /// <summary>
        /// These are plain strings not keyed by id, so this list alone cannot trace a reason back
        /// to a single item.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public List<string> ReasonsWhyDeleteWasRejected { get; set; } = new List<string>();

        [ProtoBuf.ProtoMember(2)]
        [DataMember]
        public List<Guid> InsertedIds { get; set; } = new List<Guid>();

        /// <summary>
        /// Nullable, so "no id" can be told apart from any real Guid value.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [DataMember]
        public Guid? UndoableOperationId { get; set; }

        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoBuf.ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
