/*
 * Builds assignment nodes for a cost estimate without taking a parent node id. It receives a
 * delegate that creates the top node, together with the estimate, its line summaries, a delegate
 * for line nodes and a quantity flag.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IIndependentCostEstimateProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Func<IAmAResourceUsageTreeNode> independentCostEstimateNodeFunc, ICostEstimateDataModel costEstimateModel, CostEstimateLineSummaryModel[] lineSummaryModels, CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc, bool includeQuantities);
}
