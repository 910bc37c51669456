/*
 * Carries a project id, an optional ClientId and a map from item id to a non-nullable decimal,
 * serializable by protobuf-net and DataContractSerializer.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemSpecificMarginValuesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Values cannot be null here, unlike the decimal? maps in sibling messages, and each item
        /// id holds exactly one amount.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> SpecificMarginValuesByItemId { get; set; } = new Dictionary<Guid, decimal>();

        public DirectCostScheduleItemSpecificMarginValuesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemSpecificMarginValuesChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
