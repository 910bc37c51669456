/*
 * Tells clients which ApplyMarginToItemType value applies to each direct cost schedule item, keyed
 * by item id. The message is scoped to one project and can carry a client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemApplySpecificMarginToItemTypesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializers need a parameterless constructor; it passes Guid.Empty to the base as the
        /// project id and leaves ClientId untouched.
        /// </summary>
        public DirectCostScheduleItemApplySpecificMarginToItemTypesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemApplySpecificMarginToItemTypesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            // If clientId is omitted, ClientId is set to null.
            ClientId = clientId;
        }

        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, ApplyMarginToItemType> SpecificItemTypesByItemId { get; set; } = new Dictionary<Guid, ApplyMarginToItemType>();
    }
}
