/*
 * Overhead-specific variant of the bulk parent change message. It adds no members and only passes
 * its project id, or Guid.Empty for serializers, to its base, which gives receivers a distinct
 * type.
 */
using Calretec.ExpertEstimation.Services;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemBulkParentChangedMessage
        : CostScheduleItemBulkParentChangedMessage
    {
        public OverheadCostScheduleItemBulkParentChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemBulkParentChangedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
