/*
 * Carries the parameters for adding a number of direct schedule items under a scope id with a
 * chosen calculation mode. Protobuf tags 1 to 3 fix the wire layout and must not be renumbered.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class AddDirectScheduleItemsRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public int NumberToAdd { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public Guid ScopeReferenceId { get; set; }
}
