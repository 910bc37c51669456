/*
 * Carries the new estimated quantity of each overhead cost schedule item as a nullable decimal
 * keyed by item id. Unlike most sibling messages, its constructor takes no client id, so ClientId
 * is left as the base sets it.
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
    public sealed class OverheadCostScheduleItemEstimatedQuantitiesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemEstimatedQuantitiesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemEstimatedQuantitiesChangedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal?> EstimatedQuantityByItemId { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
