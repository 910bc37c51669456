/*
 * Carries a project id, an optional ClientId and a map from item id to a string, in a form
 * protobuf-net and DataContractSerializer both handle.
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
    public sealed class DirectCostScheduleItemUnitsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Each item id maps to one string, and Add with an id already present throws.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, string> UnitsByItemId { get; set; } = new Dictionary<Guid, string>();

        public DirectCostScheduleItemUnitsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemUnitsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
