/*
 * Carries a project id, an optional ClientId and a map from item id to SerializableColor, marked
 * for both protobuf-net and DataContract serialization. The map starts empty and is filled after
 * construction.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemHighlightsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace this initial dictionary instead of merging
        /// incoming pairs into it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, SerializableColor> HighlightsById { get; set; } =
            new Dictionary<Guid, SerializableColor>();

        public DirectCostScheduleItemHighlightsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemHighlightsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
