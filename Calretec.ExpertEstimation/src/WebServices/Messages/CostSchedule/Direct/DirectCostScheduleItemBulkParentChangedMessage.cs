/*
 * Direct-schedule variant of CostScheduleItemBulkParentChangedMessage that adds no members. Both
 * constructors only forward a project id, and the serializer-facing one forwards Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemBulkParentChangedMessage : CostScheduleItemBulkParentChangedMessage
    {
        public DirectCostScheduleItemBulkParentChangedMessage() : base(Guid.Empty)
        {

        }

        public DirectCostScheduleItemBulkParentChangedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
