using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;

public class OverheadCostScheduleItemNodeModel : MatrixItemUsageNodeModelBase
{
    /// <summary>
    /// The name is built from the line number, so Line 7 gives "Overhead Cost Schedule : Line 7".
    /// The line number also becomes LineNumber.
    /// </summary>
    public OverheadCostScheduleItemNodeModel(Guid scheduleItemId, Guid parentNodeId, string scheduleItemDescription, int scheduleItemLineNumber, decimal? nodeQuantity, decimal? matrixItemRate)
        : base(scheduleItemId, parentNodeId, $"Overhead Cost Schedule : Line {scheduleItemLineNumber}", scheduleItemDescription, UsageTreeNodeType.OverheadCostScheduleItem, matrixItemRate, nodeQuantity, scheduleItemLineNumber)
    {
    }
}
