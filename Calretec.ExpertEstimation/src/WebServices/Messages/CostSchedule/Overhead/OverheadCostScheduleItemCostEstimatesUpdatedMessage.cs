/*
 * Sends a CostEstimateSummaryDto for each overhead cost schedule item, keyed by item id within one
 * project. The optional client id is copied to the inherited ClientId.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemCostEstimatesUpdatedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemCostEstimatesUpdatedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemCostEstimatesUpdatedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Stays empty until filled after construction, since no constructor takes its contents.
        /// Deserialization replaces the whole dictionary.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostEstimateSummaryDto> CostEstimateSummaryByItemId { get; set; } = new Dictionary<Guid, CostEstimateSummaryDto>();
    }
}
