using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    public class OverheadCostScheduleItemNodeModel : ResourceUsageNodeBaseModel
    {
        public OverheadCostScheduleItemNodeModel(Guid parentId, Guid id, decimal resourceRate, string name, int lineNumber, decimal? quantity = null) : base(parentId, id, resourceRate, $"Overhead Cost Schedule : Line {lineNumber}", name, UsageTreeNodeType.OverheadCostScheduleItem, string.Empty, quantity, lineNumber)
        {
            // A quantity marks this line as assigned; without one, HasAssignment stays false.
            HasAssignment = quantity.HasValue;
        }
    }
}
