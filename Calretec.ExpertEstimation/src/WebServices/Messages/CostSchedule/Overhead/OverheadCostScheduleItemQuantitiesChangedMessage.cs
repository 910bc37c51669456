/*
 * Reports new quantities for overhead cost schedule items in one project. It also carries a
 * message-wide flag and a per-item map, both telling whether ineligible cost estimate lines exist.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemQuantitiesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemQuantitiesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemQuantitiesChangedMessage(Guid projectId) : base(projectId)
        {
        }

        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, decimal?> QuantitiesByItemId { get; set; } = new Dictionary<Guid, decimal?>();

        /// <summary>
        /// This single message-wide value sits alongside the per-item map under tag 3; nothing in
        /// this class derives one from the other.
        /// </summary>
        [ProtoMember(2), DataMember]
        public bool IneligibleCostEstimateLinesExist { get; set; }

        /// <summary>
        /// A separate true or false for each item id, independent of the quantities map under tag
        /// 1.
        /// </summary>
        [ProtoMember(3, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> IneligibleCostEstimateLinesExistByItemId { get; set; } = new Dictionary<Guid, bool>();
    }
}
