/*
 * Batch request to restore formulas on direct cost schedule items, with one undoable operation id
 * shared by every entry. The list starts empty, so a request sent with no entries still
 * deserializes to a usable collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemFormulaRestoreRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<DirectCostScheduleItemFormulaRestoreDto> RestoreFormulaRequests { get; set; } = new List<DirectCostScheduleItemFormulaRestoreDto>();

    [DataMember]
    [ProtoMember(2)]
    public Guid UndoableOperationId { get; set; }
}
