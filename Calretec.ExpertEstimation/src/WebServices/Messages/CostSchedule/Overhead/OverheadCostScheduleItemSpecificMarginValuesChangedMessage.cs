/*
 * Carries specific margin values for overhead cost schedule items as decimals keyed by item id,
 * for one project and an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemSpecificMarginValuesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemSpecificMarginValuesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemSpecificMarginValuesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Unlike the nullable quantities in other messages, these values are non-nullable
        /// decimals, so every entry carries a number.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, decimal> SpecificMarginValuesByItemId { get; set; } = new Dictionary<Guid, decimal>();
    }
}
