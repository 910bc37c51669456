/*
 * Asks for the direct cost schedule items listed by id to be moved to a target line number. The id
 * list defaults to empty when none is sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleMoveRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public int LineNumber { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public List<Guid> CostScheduleItemIds { get; set; } = new List<Guid>();
}
