/*
 * Overhead-cost result type with no members of its own; its concrete type alone marks a result as
 * overhead cost.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleItemResultDto : CostScheduleItemResultDto
    {
    }
}
