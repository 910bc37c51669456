using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Spread
{
    /// <summary>
    /// Contains the information of a spreading result of a cost estimate and its associated d-cost schedule.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SpreadingResultsDto
    {
        /// <summary>
        /// The spreading results of all the d-cost schedule items located on the cost estimate.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<DirectCostScheduleItemSpreadResultDto> ItemSpreadResults { get; set; } = new List<DirectCostScheduleItemSpreadResultDto>();

        /// <summary>
        /// Header totals; null when no summary was produced, unlike the item list which defaults to
        /// empty.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public DirectCostScheduleSummaryDto SummaryResults { get; set; }
    }
}
