/*
 * Carries a project id, an optional ClientId and a per-item bool map under protobuf tag 1,
 * readable by protobuf-net and DataContractSerializer. Entries are added after construction.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemIsQuotedChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> IsQuotedByItemId { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemIsQuotedChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Both optional arguments have defaults, so a project id alone is enough, and clientId is
        /// stored in the inherited ClientId.
        /// </summary>
        public DirectCostScheduleItemIsQuotedChangedMessage(Guid projectId, int? clientId = null,
                                                            bool isCritical = false) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
