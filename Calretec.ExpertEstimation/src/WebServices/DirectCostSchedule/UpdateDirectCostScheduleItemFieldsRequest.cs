/*
 * Batch request for editing the item number, description and unit of direct cost schedule items.
 * The outer request holds an array of per-item DTOs. Each DTO pairs an item Id with the new values
 * and a DirectCostScheduleItemFields value. The array starts as the shared empty array rather than
 * null.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemFieldsRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public UpdateDirectCostScheduleItemFieldsDto[] Requests { get; set; } = Array.Empty<UpdateDirectCostScheduleItemFieldsDto>();
}

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemFieldsDto
{
    [DataMember]
    [ProtoMember(1)]
    public DirectCostScheduleItemFields Fields { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public Guid Id { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public string ItemNumber { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public string Description { get; set; }

    [DataMember]
    [ProtoMember(5)]
    public string Unit { get; set; }
}
