/*
 * Pairs an optional anticipated value with an AnticipatedValueType enum that qualifies it; a null
 * value means none was supplied.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class CostScheduleAnticipatedValuesDto
    {
        [ProtoMember(1)] [DataMember] public decimal? AnticipatedValue { get; set; }

        /// <summary>
        /// If never assigned, this property holds the enum's zero value, not null.
        /// </summary>
        [ProtoMember(2)] [DataMember] public AnticipatedValueType AnticipatedValueType { get; set; }
    }
}
