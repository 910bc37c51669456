/*
 * Carries two per-item maps for one project, a formula string and a bool, plus an optional
 * ClientId. Both maps start empty and are filled after construction, and they need not share the
 * same keys.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemFormulasChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, string> FormulaByItemId { get; set; } = new Dictionary<Guid, string>();

        /// <summary>
        /// Tag 2 keeps this map apart from tag 1 on the protobuf wire, so neither number can change
        /// without breaking peers.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> IsSummationFormulaByItemId { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemFormulasChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemFormulasChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
