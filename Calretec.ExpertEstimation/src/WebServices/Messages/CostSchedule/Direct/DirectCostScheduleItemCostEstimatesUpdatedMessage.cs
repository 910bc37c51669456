/*
 * Sends a CostEstimateSummaryDto for each affected direct cost schedule item, keyed by item id.
 * The message is scoped to one project and can carry a client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemCostEstimatesUpdatedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemCostEstimatesUpdatedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemCostEstimatesUpdatedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The map starts empty, so callers can add entries straight after construction without a
        /// null check.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, CostEstimateSummaryDto> CostEstimateSummaryByItemId { get; set; } = new Dictionary<Guid, CostEstimateSummaryDto>();
    }
}
