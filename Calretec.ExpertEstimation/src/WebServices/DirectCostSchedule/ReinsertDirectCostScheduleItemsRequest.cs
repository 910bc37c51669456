/*
 * Carries DirectCostScheduleItemReInsertModel entries for reinsertion and implements the generic
 * reinsert contract for that model type. It also holds formula reinsert models and an optional
 * undoable operation id, where null means none was supplied.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class ReinsertDirectCostScheduleItemsRequest : IReinsertCostScheduleItemsRequest<DirectCostScheduleItemReInsertModel>
{
    [DataMember]
    [ProtoMember(1)]
    public List<DirectCostScheduleItemReInsertModel> ReinsertRequests { get; set; } = new List<DirectCostScheduleItemReInsertModel>();

    [DataMember]
    [ProtoMember(2)]
    public Guid? UndoableOperationId { get; set; }

    /// <summary>
    /// OverwriteList makes protobuf-net replace the list from the initializer instead of appending
    /// the incoming items to it.
    /// </summary>
    [DataMember]
    [ProtoMember(3, OverwriteList = true)]
    public List<FormulaReinsertModel> FormulaReinsertModels { get; set; } = new List<FormulaReinsertModel>();
}
