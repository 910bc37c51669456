/*
 * Represents a cost estimate line under an overhead cost schedule item. It also passes the parent
 * schedule line number to the base and keeps the id of the schedule item it belongs to.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    public class OverheadCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public OverheadCostEstimateLineNodeModel(Guid parentId, Guid id, decimal resourceRate, string name, decimal? quantity, int lineNumber, int parentscheduleLineNumber, string scheduleItemName, Guid overheadCostScheduleItemId) : base(parentId, id, resourceRate, lineNumber, name, scheduleItemName, quantity, parentscheduleLineNumber)
        {
            OverheadCostScheduleItemId = overheadCostScheduleItemId;
        }

        public Guid OverheadCostScheduleItemId { get; set; }
    }
}
