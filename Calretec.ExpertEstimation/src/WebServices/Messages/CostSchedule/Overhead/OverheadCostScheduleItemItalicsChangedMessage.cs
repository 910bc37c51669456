/*
 * Reports the italic flag of each overhead cost schedule item, keyed by item id within one
 * project. Omitting the client id leaves ClientId null.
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
    public sealed class OverheadCostScheduleItemItalicsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemItalicsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemItalicsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Items not present as keys are not covered by the message.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> ItalicsById { get; set; } = new Dictionary<Guid, bool>();
    }
}
