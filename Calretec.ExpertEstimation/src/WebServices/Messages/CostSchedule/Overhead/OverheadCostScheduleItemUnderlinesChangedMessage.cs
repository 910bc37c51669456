/*
 * Maps overhead cost schedule item ids to an underline flag, scoped to one project and optionally
 * tagged with a client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemUnderlinesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemUnderlinesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemUnderlinesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The public setter can replace the whole map, including with null, after the initializer
        /// has run.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> UnderlinesById { get; set; } = new Dictionary<Guid, bool>();
    }
}
