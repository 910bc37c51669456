/*
 * Maps direct cost schedule item ids to whether their estimated quantity is read-only, scoped to
 * one project and optionally tagged with a client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemEstimatedQuantityReadOnlysChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemEstimatedQuantityReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemEstimatedQuantityReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// This map has the same shape as the field of the same name in
        /// OverheadCostScheduleItemReadOnlyPropertiesChangedMessage, which bundles this flag with
        /// four others.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> EstimatedQuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
