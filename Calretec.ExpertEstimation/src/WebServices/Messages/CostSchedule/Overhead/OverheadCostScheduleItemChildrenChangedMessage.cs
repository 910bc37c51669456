/*
 * Lists, by id only, the overhead cost schedule items in a project whose children changed, without
 * carrying the children themselves. The client id is optional.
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
    public sealed class OverheadCostScheduleItemChildrenChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemChildrenChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemChildrenChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Because this is a plain list, the same id can appear more than once. protobuf-net
        /// replaces the list on read.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> ItemIdsThatChangedChildren { get; set; } = new List<Guid>();
    }
}
