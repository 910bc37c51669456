/*
 * Carries, per overhead cost schedule item id, a bool for its excluded-from-projects setting
 * within one project. The optional client id is forwarded to ClientId.
 */
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemExcludedFromProjectsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemExcludedFromProjectsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemExcludedFromProjectsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Entries are added after construction, and an empty map carries no items.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> ExcludedValuesByItemId { get; set; } = new Dictionary<Guid, bool>();
    }
}
