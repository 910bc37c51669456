/*
 * Reports the new bold flag of each overhead cost schedule item, keyed by item id, within one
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
    public sealed class OverheadCostScheduleItemBoldsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemBoldsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemBoldsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Only items present as keys are covered, so an empty dictionary reports no items.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> BoldsById { get; set; } = new Dictionary<Guid, bool>();
    }
}
