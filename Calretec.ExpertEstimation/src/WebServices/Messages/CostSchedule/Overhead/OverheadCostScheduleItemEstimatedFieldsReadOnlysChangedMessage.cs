/*
 * Reports, per overhead cost schedule item id, whether its estimated fields are read-only within
 * one project. The optional client id is copied to ClientId.
 */
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemEstimatedFieldsReadOnlysChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemEstimatedFieldsReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemEstimatedFieldsReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Starts empty and is filled only after construction. protobuf-net replaces it as a whole
        /// when reading field 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> EstimatedFieldsReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
