/*
 * Builds the usage or assignment node for one cost estimate line. It takes the tree context, the
 * parent node id, the line summary, a quantity flag and a delegate that creates the line's node
 * model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors;

public interface ICostEstimateLineProcessor
{
    /// <summary>
    /// parentQuantity defaults to 1 here but has no default in GetAssignments, so callers of
    /// GetAssignments must always pass it.
    /// </summary>
    TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetUsages(IMatrixItemUsageTreeContext context, Guid parentNodeId, CostEstimateLineSummaryModel lineSummaryModel, bool includeQuantities, CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc, decimal? parentQuantity = 1);
    TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetAssignments(IMatrixItemUsageTreeContext context, Guid parentNodeId, CostEstimateLineSummaryModel lineSummaryModel, bool includeQuantities, CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc, decimal? parentQuantity);
}
