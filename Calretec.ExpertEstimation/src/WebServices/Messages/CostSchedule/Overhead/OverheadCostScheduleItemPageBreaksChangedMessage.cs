/*
 * Maps overhead cost schedule item ids to a page-break flag for one project, optionally tagged
 * with a client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemPageBreaksChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemPageBreaksChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemPageBreaksChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// With OverwriteList, deserializing into an instance that already has entries replaces
        /// them instead of merging.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> PageBreaksById { get; set; } = new Dictionary<Guid, bool>();
    }
}
