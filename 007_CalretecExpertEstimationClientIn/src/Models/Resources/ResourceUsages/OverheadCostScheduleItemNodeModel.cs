using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    public class OverheadCostScheduleItemNodeModel : ResourceUsageNodeBaseModel
    {
        /// <summary>
        /// The schedule item's line number is used both in the node name and as its line number,
        /// e.g. "Overhead Cost Schedule : Line 3".
        /// </summary>
        public OverheadCostScheduleItemNodeModel(Guid parentNodeId, Guid scheduleItemId, decimal targetResourceRate, string scheduleItemDescription, int scheduleItemLineNumber, decimal? nodeQuantity) : base(parentNodeId, scheduleItemId, targetResourceRate, $"Overhead Cost Schedule : Line {scheduleItemLineNumber}", scheduleItemDescription, UsageTreeNodeType.OverheadCostScheduleItem, string.Empty, nodeQuantity, scheduleItemLineNumber)
        {
            // An assignment exists only when a quantity was given; a null quantity leaves
            // HasAssignment false.
            HasAssignment = nodeQuantity.HasValue;
        }
    }
}
