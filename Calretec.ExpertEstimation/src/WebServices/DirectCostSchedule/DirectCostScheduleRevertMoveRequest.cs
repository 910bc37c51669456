/*
 * Reverts a move of direct cost schedule items. It carries the target line number, a set of
 * per-item details keyed by item Guid, and the ids of the items that were originally moved.
 * Protobuf-net writes the dictionary as repeated key and value entries under tag 2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleRevertMoveRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public int LineNumber { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public Dictionary<Guid, RevertMoveItemDetailsDto> ItemProperties { get; set; } = new Dictionary<Guid, RevertMoveItemDetailsDto>();

    [DataMember]
    [ProtoMember(3)]
    public List<Guid> OriginalMovedCostScheduleItemIds { get; set; } = new List<Guid>();
}
