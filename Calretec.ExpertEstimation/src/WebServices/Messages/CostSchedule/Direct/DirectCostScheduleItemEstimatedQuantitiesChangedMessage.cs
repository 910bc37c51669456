/*
 * Reports new estimated quantities for direct cost schedule items as nullable decimals keyed by
 * item id, within one project.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemEstimatedQuantitiesChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemEstimatedQuantitiesChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Unlike most sibling messages here, this constructor takes no client id, so ClientId is
        /// left at whatever the base sets.
        /// </summary>
        public DirectCostScheduleItemEstimatedQuantitiesChangedMessage(Guid projectId) : base(projectId)
        {

        }

        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, decimal?> EstimatedQuantityByItemId { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
