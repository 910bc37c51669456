/*
 * The multi-line form of the resource line processor: it takes a read-only collection of line
 * summaries and returns a read-only collection of node models, for usages or for assignments.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface ICostEstimateProcessor
{
    IReadOnlyCollection<TreeNodeModel<IAmAResourceUsageTreeNode>> GetUsages(IResourceUsageTreeContext context,
        Guid parentNodeId,
        string parentNodeName,
        IReadOnlyCollection<CostEstimateLineSummaryModel> lineSummaryModels,
        bool includeQuantities,
        CostEstimateLineProcessor.CostEstimateLineNodeModelFunc createNodeModelFunc,
        decimal? parentQuantity = 1);

    /// <summary>
    /// GetAssignments also needs the whole cost estimate data model and an explicit parentQuantity;
    /// GetUsages defaults that to 1.
    /// </summary>
    IReadOnlyCollection<TreeNodeModel<IAmAResourceUsageTreeNode>> GetAssignments(
        IResourceUsageTreeContext context,
        Guid parentNodeId,
        string parentNodeName,
        ICostEstimateDataModel costEstimateModel,
        IReadOnlyCollection<CostEstimateLineSummaryModel> lineSummaryModels,
        bool includeQuantities,
        CostEstimateLineProcessor.CostEstimateLineNodeModelFunc createNodeModelFunc,
        decimal? parentQuantity);
}
