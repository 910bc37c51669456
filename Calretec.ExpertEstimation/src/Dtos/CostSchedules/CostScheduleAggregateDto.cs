/*
 * Defines a generic cost schedule aggregate that holds an id, a list of item entities and string
 * values keyed by user-defined column id. Four concrete classes fix the item type: overhead,
 * direct, and the data-relay overhead and direct variants.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    
    /// <summary>
    /// ProtoInclude tags 100 to 400 let protobuf-net write the concrete subclass and restore it
    /// through the abstract base. Each subclass needs its own tag, and a tag must not change once
    /// data has been written with it.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [ProtoInclude(100, typeof(DataRelayDirectCostScheduleAggregateDto))]
    [ProtoInclude(200, typeof(OverheadCostScheduleAggregateDto))]
    [ProtoInclude(300, typeof(DirectCostScheduleAggregateDto))]
    [ProtoInclude(400, typeof(DataRelayOverheadCostScheduleAggregateDto))]
    public abstract class CostScheduleAggrgegateDto<T> where T: CostScheduleItemEntityDto
    {
        [ProtoMember(1)] [DataMember] public Guid Id { get; set; }

        [ProtoMember(2)] [DataMember] public List<T> Items { get; set; } = new List<T>();
        
        [ProtoMember(3)]
        [DataMember]
        public Dictionary<Guid, string> UserDefinedColumns { get; set; } = new Dictionary<Guid, string>();
    }

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleAggregateDto : CostScheduleAggrgegateDto<OverheadCostScheduleItemEntityDto>{}
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleAggregateDto : CostScheduleAggrgegateDto<DirectCostScheduleItemEntityDto>{}

    [ProtoContract]
    [DataContract]
    public class DataRelayOverheadCostScheduleAggregateDto : CostScheduleAggrgegateDto<DataRelayOverheadCostScheduleItemDto>{};
    [ProtoContract]
    [DataContract]
    public class DataRelayDirectCostScheduleAggregateDto : CostScheduleAggrgegateDto<DataRelayDirectCostScheduleItemDto>{};
    

}
