/*
 * Notifies that a bulk activity update finished for one project, naming the cash-flow scenarios
 * involved.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityBulkUpdateCompletedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialised empty set rather than add into
        /// it.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public HashSet<Guid> CashFlowScenarioIds { get; set; } = new HashSet<Guid>();

        private ActivityBulkUpdateCompletedMessage()
            : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Keeps the caller's set itself, so later changes by the caller show in the message.
        /// </summary>
        public ActivityBulkUpdateCompletedMessage(Guid projectId, HashSet<Guid> cashFlowScenarioIds)
            : base(projectId)
        {
            CashFlowScenarioIds = cashFlowScenarioIds;
        }
    }
}
