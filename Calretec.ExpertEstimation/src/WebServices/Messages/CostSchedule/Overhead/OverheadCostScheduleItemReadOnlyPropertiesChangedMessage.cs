/*
 * Bundles five independent read-only flag maps for overhead cost schedule items into one
 * project-scoped message: quantity, estimated quantity, duration, estimated fields and formula.
 * One send covers what the single-flag messages carry separately.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemReadOnlyPropertiesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemReadOnlyPropertiesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemReadOnlyPropertiesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Each map starts empty and is filled on its own, so an item id can appear in some maps
        /// and not in others. Tags 1 to 5 fix the wire layout.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> QuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        [ProtoMember(2, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> EstimatedQuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        [ProtoMember(3, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> DurationReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        [ProtoMember(4, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> EstimatedFieldsReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        /// <summary>
        /// Among the messages here, formula read-only flags appear only in this bundle.
        /// </summary>
        [ProtoMember(5, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> FormulaReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
