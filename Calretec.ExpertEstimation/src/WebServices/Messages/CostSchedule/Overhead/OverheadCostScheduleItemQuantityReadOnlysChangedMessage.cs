/*
 * Maps overhead cost schedule item ids to whether their quantity is read-only, for one project and
 * an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemQuantityReadOnlysChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemQuantityReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemQuantityReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Matches field 1 of OverheadCostScheduleItemReadOnlyPropertiesChangedMessage, which sends
        /// this flag together with four others.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> QuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
