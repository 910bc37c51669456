/*
 * Carries, per overhead cost schedule item id, whether the item is eligible for pro rata within
 * one project. The constructor takes no client id, so ClientId is not set here.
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
    public sealed class OverheadCostScheduleItemIsEligibleForProrataChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemIsEligibleForProrataChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemIsEligibleForProrataChangedMessage(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Holds one bool per item and is replaced as a whole on protobuf deserialization.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> EligibleForProRataByItemId { get; set; } = new Dictionary<Guid, bool>();
    }
}
