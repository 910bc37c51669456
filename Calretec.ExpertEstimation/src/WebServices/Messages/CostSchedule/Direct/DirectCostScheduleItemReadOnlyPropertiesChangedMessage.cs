/*
 * Bundles five separate maps from item id to a bool for one project, with an optional ClientId,
 * under protobuf tags 1 to 5 and DataContract names taken from the properties. Each map starts
 * empty and is filled independently, so an item id may appear in some maps and not others.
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
    public sealed class DirectCostScheduleItemReadOnlyPropertiesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Tags 1 to 5 fix each map's protobuf identity, so reordering the properties in code
        /// changes nothing on that wire, but renumbering breaks exchange with peers.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> QuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> EstimatedQuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> DurationReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        [ProtoMember(4, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> EstimatedFieldsReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        [ProtoMember(5, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> FormulaReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemReadOnlyPropertiesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemReadOnlyPropertiesChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
