/*
 * Defines a generic results aggregate that stores per-item result DTOs in a dictionary keyed by
 * item Guid. Concrete overhead and direct variants fix the result type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    
    /// <summary>
    /// Tags 1000 and 2000 let protobuf-net restore the overhead or direct subclass when it reads
    /// through the abstract base.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [ProtoInclude(1000, typeof(DirectCostScheduleResultsAggregateDto))]
    [ProtoInclude(2000, typeof(OverheadCostScheduleResultsAggregateDto))]
    public abstract class CostScheduleResultsAggrgegateDto<T> where T : CostScheduleItemResultDto
    {
        [ProtoMember(1)] [DataMember] public Guid Id { get; set; }

        /// <summary>
        /// Results are found by item id rather than by position, and a new instance starts with an
        /// empty dictionary.
        /// </summary>
        [ProtoMember(2)] [DataMember] public Dictionary<Guid, T> ResultsById { get; set; } = new Dictionary<Guid, T>();
    }

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleResultsAggregateDto : CostScheduleResultsAggrgegateDto<OverheadCostScheduleItemResultDto>{}
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleResultsAggregateDto : CostScheduleResultsAggrgegateDto<DirectCostScheduleItemResultDto>{}

}
