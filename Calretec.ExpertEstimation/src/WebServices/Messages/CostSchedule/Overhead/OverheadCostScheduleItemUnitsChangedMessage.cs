/*
 * Sends the unit text of each overhead cost schedule item, keyed by item id, for one project and
 * an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemUnitsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemUnitsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemUnitsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// A null or empty string is stored as given, because this class does not validate unit
        /// text.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, string> UnitsByItemId { get; set; } = new Dictionary<Guid, string>();
    }
}
