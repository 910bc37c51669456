/*
 * Wraps the line nodes of one cost estimate under a caller-supplied node for project cost schedule
 * assignments. The caller decides the wrapper node and how each line node is built. This class
 * fetches the children from the cost estimate processor with a fixed multiplier of 1 and sums
 * their cumulative quantities into the wrapper.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    /// <summary>
    /// Processing of the direct independent cost estimate for project cost schedule assignments.
    /// </summary>
    public class IndependentCostEstimateProcessor : IIndependentCostEstimateProcessor
    {
        private readonly ICostEstimateProcessor _costEstimateProcessor;

        public IndependentCostEstimateProcessor(ICostEstimateProcessor costEstimateProcessor)
        {
            _costEstimateProcessor = costEstimateProcessor;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context,
                                    Func<IAmAResourceUsageTreeNode> independentCostEstimateNodeFunc,
                                    Models.CostEstimate.ICostEstimateDataModel costEstimateModel,
                                    Models.CostEstimate.CostEstimateLineSummaryModel[] lineSummaryModels,
                                    CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc,
                                    bool includeQuantities)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            if (costEstimateModel == null)
            {
                throw new ArgumentNullException(nameof(costEstimateModel));
            }

            // The factory is called before the children are fetched because its Id and Name become
            // the parent id and parent name passed to the cost estimate processor. It is called
            // even when the result is later discarded.
            var viewModel = new TreeNodeModel<IAmAResourceUsageTreeNode>(independentCostEstimateNodeFunc());

            var children = _costEstimateProcessor.GetAssignments(context, viewModel.Model.Id,
                                viewModel.Model.Name, costEstimateModel, lineSummaryModels,
                                includeQuantities, costEstimateLineViewModelFunc, 1);

            // Null or empty children mean there is nothing to show, so the wrapper is discarded
            // and the caller receives null.
            if (children.IsNullOrEmpty())
            {
                return null;
            }
            viewModel.ChildNodes.AddRange(children);

            viewModel.Model.AccumulateQuantity(children.SumNonNullValues(n => n.Model.CumulativeTotalQuantity));

            return viewModel;
        }
    }
}
