/*
 * Carries, for one project, a map from item id to a nullable decimal, a single bool and a map from
 * item id to a bool, each under its own protobuf tag. No client id is taken.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemQuantitiesChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal?> QuantitiesByItemId { get; set; } = new Dictionary<Guid, decimal?>();

        /// <summary>
        /// This plain bool has no initializer, so it is false unless set. It is separate from the
        /// per-item map under tag 3, and nothing here keeps the two consistent.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public bool IneligibleCostEstimateLinesExist { get; set; }

        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> IneligibleCostEstimateLinesExistByItemId { get; set; } =
            new Dictionary<Guid, bool>();

        public DirectCostScheduleItemQuantitiesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemQuantitiesChangedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
