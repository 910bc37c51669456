/*
 * Reports the highlight colour of each overhead cost schedule item as a SerializableColor keyed by
 * item id within one project. The optional client id is copied to ClientId.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemHighlightsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemHighlightsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemHighlightsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Starts empty and is filled after construction. protobuf-net replaces it as a whole when
        /// reading.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, SerializableColor> HighlightsById { get; set; } = new Dictionary<Guid, SerializableColor>();
    }
}
