/*
 * Usage-tree node for one direct cost schedule line. Its name carries the line number, plus a
 * suffix when the matrix item is assigned to the line directly, and HasAssignment mirrors that
 * flag.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages
{
    public class DirectCostScheduleItemNodeModel : MatrixItemUsageNodeModelBase
    {
        public DirectCostScheduleItemNodeModel(Guid scheduleItemId,
                                                Guid parentNodeId,
                                                string scheduleItemDescription,
                                                int scheduleItemLineNumber,
                                                decimal? nodeQuantity,
                                                decimal? matrixItemRate, 
                                                bool directlyAssigned = false)
            : base(
                scheduleItemId,
                parentNodeId,
                $"Direct Cost Schedule : Line {scheduleItemLineNumber}{(directlyAssigned ? " - Directly Assigned" : string.Empty)}",
                scheduleItemDescription,
                UsageTreeNodeType.DirectCostScheduleItem,
                matrixItemRate,
                nodeQuantity,
                scheduleItemLineNumber)
        {
            HasAssignment = directlyAssigned;
        }
    }
}
