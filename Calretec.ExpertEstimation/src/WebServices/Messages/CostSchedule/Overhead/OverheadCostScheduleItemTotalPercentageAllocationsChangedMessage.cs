/*
 * Reports the total allocation of each overhead cost schedule item as a nullable decimal keyed by
 * item id, for one project and an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemTotalPercentageAllocationsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemTotalPercentageAllocationsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemTotalPercentageAllocationsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// A null total is a valid entry and differs from an item id that is missing from the map.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, decimal?> TotalAllocationsByItemId { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
