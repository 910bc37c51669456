/*
 * Carries a project id, an optional ClientId and a map from item id to CostScheduleItemWeighting,
 * marked for protobuf-net and DataContract serialization. The map begins empty and is filled after
 * construction.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemItemWeightingsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Dictionary keys are unique, so each item can carry at most one weighting, and adding a
        /// second value for the same id through Add throws.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, CostScheduleItemWeighting> ItemWeightingsByItemId { get; set; } =
            new Dictionary<Guid, CostScheduleItemWeighting>();

        public DirectCostScheduleItemItemWeightingsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemItemWeightingsChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
