/*
 * Reports, as bools keyed by item id, whether each overhead cost schedule item's estimated
 * quantity is read-only in one project. Omitting the client id leaves ClientId null.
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
    public sealed class OverheadCostScheduleItemEstimatedQuantityReadOnlysChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemEstimatedQuantityReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemEstimatedQuantityReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// OverwriteList keeps entries read from the wire from being merged into the initialised
        /// dictionary.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> EstimatedQuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
