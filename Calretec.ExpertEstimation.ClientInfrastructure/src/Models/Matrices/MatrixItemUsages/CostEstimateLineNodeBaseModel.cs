/*
 * Base for usage-tree nodes that stand for a cost estimate line. It fixes the node type to
 * CostEstimateLine, builds the node name from the parent name and the line number, and marks every
 * such node as having an assignment.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages
{
    public abstract class CostEstimateLineNodeBaseModel : MatrixItemUsageNodeModelBase
    {
        protected CostEstimateLineNodeBaseModel(Guid costEstimateLineId,
                                                Guid parentNodeId,
                                                int costEstimateLineNumber,
                                                string costEstimateLineDescription,
                                                string costEstimateParentName = "",
                                                decimal? matrixItemRate = null,
                                                decimal? nodeQuantity = null,
                                                int? parentLineNumber = null) : base(
                                                                                costEstimateLineId,
                                                                                parentNodeId,
                                                                                $"{costEstimateParentName} - Cost Estimate : Line {costEstimateLineNumber}",
                                                                                costEstimateLineDescription,
                                                                                UsageTreeNodeType
                                                                                    .CostEstimateLine,
                                                                                matrixItemRate,
                                                                                nodeQuantity,
                                                                                costEstimateLineNumber,
                                                                                parentLineNumber)
                                                                        {
                                                                            // Set unconditionally, unlike schedule item nodes,
                                                                            // where it follows the directlyAssigned flag.
                                                                            HasAssignment = true;
                                                                        }
    }
}
