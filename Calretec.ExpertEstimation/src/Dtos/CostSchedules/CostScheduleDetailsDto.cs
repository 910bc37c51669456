/*
 * Carries only an item count, which starts at zero, so a new instance reports no items until the
 * count is set.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class CostScheduleDetailsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int ItemCount { get; set; } = 0;
    }
}
