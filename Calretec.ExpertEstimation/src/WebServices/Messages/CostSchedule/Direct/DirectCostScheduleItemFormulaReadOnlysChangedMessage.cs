/*
 * Holds a project id, an optional ClientId and a per-item bool map, marked for protobuf-net and
 * DataContract serialization. Callers build it with the constructor and then add entries to
 * FormulaReadOnlysById.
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
    public sealed class DirectCostScheduleItemFormulaReadOnlysChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> FormulaReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemFormulaReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// clientId defaults to null, and the constructor copies it into the inherited ClientId.
        /// </summary>
        public DirectCostScheduleItemFormulaReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(
            projectId)
        {
            ClientId = clientId;
        }
    }
}
