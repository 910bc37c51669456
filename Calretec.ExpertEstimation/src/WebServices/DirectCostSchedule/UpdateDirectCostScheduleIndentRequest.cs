/*
 * Ids of direct cost schedule items to indent, plus an optional undoable operation id, where null
 * means none was supplied. The id list defaults to empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleIndentRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<Guid> IndentItemIds { get; set; } = new List<Guid>();

    [DataMember]
    [ProtoMember(2)]
    public Guid? UndoableOperationId { get; set; }
}
