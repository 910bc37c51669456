/*
 * Defines a generic cost schedule that holds an id and a list of item DTOs. One concrete type
 * holds direct items and another holds direct items that carry a spread group.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;


namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    /// <summary>
    /// ProtoInclude tag 1000 lets protobuf-net restore DirectCostScheduleWithSpreadGroupDto when it
    /// reads through the abstract base type.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [ProtoInclude(1000, typeof(DirectCostScheduleWithSpreadGroupDto))]
    public abstract class CostScheduleDto<T> where T : CostScheduleItemDto
    {
        [ProtoMember(1)] [DataMember] public Guid Id { get; set; }

        [ProtoMember(2)] [DataMember] public List<T> Items { get; set;} = new List<T>();
        
    }

    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleDto : CostScheduleDto<DirectCostScheduleItemDto>
    {
    }

    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleWithSpreadGroupDto : CostScheduleDto<DirectCostScheduleItemWithSpreadGroupDto>
    {
    }
}
