/*
 * Adds no fields to the shared schedule item; it only links one further subtype under include tag
 * 1.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Entities
{
    [ProtoContract]
    [ProtoInclude(1, typeof(DataRelayOverheadCostScheduleItemDto))]
    [DataContract]
    public class OverheadCostScheduleItemEntityDto : CostScheduleItemEntityDto
    {
    }
}
