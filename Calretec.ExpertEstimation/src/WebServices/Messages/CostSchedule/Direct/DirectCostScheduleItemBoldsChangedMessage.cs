/*
 * Maps direct cost schedule item ids to their bold flag for one project, with an optional client
 * id set through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemBoldsChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemBoldsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemBoldsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// A false entry is still sent, while ids missing from the map are simply not mentioned by
        /// the message.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> BoldsById { get; set; } = new Dictionary<Guid, bool>();
    }
}
