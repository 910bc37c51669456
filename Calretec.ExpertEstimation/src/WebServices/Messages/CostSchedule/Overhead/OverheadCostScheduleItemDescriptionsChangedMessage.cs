/*
 * Carries new description text for overhead cost schedule items, keyed by item id within a
 * project. An optional client id is forwarded to ClientId.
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
    public sealed class OverheadCostScheduleItemDescriptionsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemDescriptionsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemDescriptionsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Keys are item ids and values are description strings. The dictionary starts empty and no
        /// constructor fills it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> DescriptionsByItemId { get; set; } = new Dictionary<Guid, string>();
    }
}
