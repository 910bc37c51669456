/*
 * Builds the resource tree node for one cost estimate line, as a usage or as an assignment. Both
 * take the parent's id and name, the line summary, a quantity flag and a delegate that creates the
 * node model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface ICostEstimateLineProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext context, Guid parentNodeId,
        string parentNodeName,
        CostEstimateLineSummaryModel lineSummaryModel,
        bool includeQuantities,
        CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc,
        decimal? parentQuantity = 1);
    /// <summary>
    /// GetAssignments also takes the line's data model, and its parentQuantity has no default,
    /// unlike GetUsages where it is 1.
    /// </summary>
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(
        IResourceUsageTreeContext context,
        Guid parentNodeId,
        string parentNodeName,
        ICostEstimateLineDataModel lineDataModel,
        CostEstimateLineSummaryModel lineSummaryModel,
        bool includeQuantities,
        CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc,
        decimal? parentQuantity);
}
