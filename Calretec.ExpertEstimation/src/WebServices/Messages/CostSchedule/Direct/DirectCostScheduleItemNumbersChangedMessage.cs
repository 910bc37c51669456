/*
 * Carries a project id, an optional ClientId and a map from item id to a string, marked for
 * protobuf-net and DataContract serialization. The map is filled after construction.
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
    public sealed class DirectCostScheduleItemNumbersChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Tag 1 is this member's protobuf identity, while DataContractSerializer uses the property
        /// name instead.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, string> ItemNumbersByItemId { get; set; } =
            new Dictionary<Guid, string>();

        public DirectCostScheduleItemNumbersChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemNumbersChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
