/*
 * Reports, per item id, whether each overhead cost schedule item's formula is read-only within one
 * project. The optional client id is stored in ClientId.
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
    public sealed class OverheadCostScheduleItemFormulaReadOnlysChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemFormulaReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemFormulaReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// This is protobuf field 1, and OverwriteList makes the dictionary read from the wire
        /// replace the initial empty one.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> FormulaReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
