/*
 * Publishes item numbers for overhead cost schedule items as strings keyed by item id, scoped to
 * one project with an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemNumbersChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemNumbersChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemNumbersChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The numbers travel as strings, so any formatting is kept exactly as the sender built it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, string> ItemNumbersByItemId { get; set; } = new Dictionary<Guid, string>();
    }
}
