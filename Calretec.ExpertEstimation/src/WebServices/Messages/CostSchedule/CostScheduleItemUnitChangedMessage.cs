/*
 * Carries a new unit string for one cost schedule item. The project and item ids go to the base,
 * and a client id can be added. The class carries both data contract and protobuf attributes, so
 * it can be serialized either way.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule
{
    [DataContract]
    [ProtoContract]
    public sealed class CostScheduleItemUnitChangedMessage
        : ProjectScopedMessageForAnEntity
    {
        /// <summary>
        /// Empty ids let serializers create the object before filling in its members.
        /// </summary>
        public CostScheduleItemUnitChangedMessage() : base(Guid.Empty, Guid.Empty)
        {
        }

        public CostScheduleItemUnitChangedMessage(Guid projectId, Guid costScheduleItemId, string unit)
            : base(projectId, costScheduleItemId)
        {
            Unit = unit;
        }

        /// <summary>
        /// Chains to the three-argument constructor first, so Unit is set before ClientId.
        /// </summary>
        public CostScheduleItemUnitChangedMessage(Guid projectId, int clientId, Guid costScheduleItemId, string unit)
            : this(projectId, costScheduleItemId, unit)
        {
            ClientId = clientId;
        }

        [DataMember]
        [ProtoMember(1)]
        public string Unit { get; set; }
    }
}
