/*
 * Carries a project id and a per-item bool map, serializable by protobuf-net and
 * DataContractSerializer. Unlike most sibling messages, its constructor takes no client id.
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
    public sealed class DirectCostScheduleItemIsEligibleForProrataChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> EligibleForProRataByItemId { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemIsEligibleForProrataChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// This constructor only forwards projectId to the base constructor, and ClientId is not
        /// touched here.
        /// </summary>
        public DirectCostScheduleItemIsEligibleForProrataChangedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
