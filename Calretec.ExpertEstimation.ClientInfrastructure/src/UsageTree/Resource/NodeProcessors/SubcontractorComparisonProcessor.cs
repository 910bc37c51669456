/*
 * Builds the resource-usage subtree for one subcontractor comparison. Under a comparison node it
 * places the node that the independent cost estimate processor returns for each subcontractor. For
 * each subcontractor that is not the selected one, it also adds one node per item whose cost
 * estimate yields line nodes. Child totals are fed into the comparison node as they are added, and
 * the method returns null when nothing was attached.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public class SubcontractorComparisonProcessor : ISubcontractorComparisonProcessor
{
    private readonly IIndependentCostEstimateProcessor _independentCostEstimateProcessor;
    private readonly ICostEstimateProcessor _costEstimateProcessor;

    public SubcontractorComparisonProcessor(IIndependentCostEstimateProcessor independentCostEstimateProcessor,
        ICostEstimateProcessor costEstimateProcessor)
    {
        _independentCostEstimateProcessor = independentCostEstimateProcessor;
        _costEstimateProcessor = costEstimateProcessor;
    }

    public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context,
        Guid parentNodeId,
        SubcontractorComparisonDataModel comparisonModel)
    {
        if (context is null)
        {
            throw new ArgumentNullException(nameof(context));
        }

        // The comparison node is created first because the factories below capture its Id and
        // Name, which stamp each child with its parent and the comparison name.
        var subcontractorComparisonParentNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(
            new SubcontractorComparisonNodeModel(
                parentNodeId,
                context.TargetResourceRate,
                comparisonModel.Id,
                comparisonModel.Name,
                comparisonModel.Description));

        foreach (var subContractor in comparisonModel.Subcontractors)
        {
            // The null-forgiving operator after ToArray only silences nullability warnings; when
            // the summary or its line list is missing, null is still passed on.
            var independentCostEstimateNode =
                _independentCostEstimateProcessor.GetAssignments(context,
                    () => new SubcontractorComparisonIndependentCostEstimateNodeModel(
                        subcontractorComparisonParentNode.Model.Id, context.TargetResourceRate,
                        subContractor.Id, subContractor.Name, subcontractorComparisonParentNode.Model.Name,
                        subContractor.Notes),
                    context.GetSubcontractorCostEstimate(
                        comparisonModel.Id,
                        subContractor.Id),
                    context.GetSubcontractorCostEstimateSummary(
                        comparisonModel.Id, subContractor.Id)?.CostEstimateLineSummaries?.ToArray()!,
                    (pId, celId, celNo, celDesc) => new SubcontractorComparisonIndependentCostEstimateLineNodeModel(
                        pId, context.TargetResourceRate, subContractor.Id, celId, celNo,
                        subContractor.Name, subcontractorComparisonParentNode.Model.Name, celDesc),
                    false);

            if (independentCostEstimateNode is not null)
            {
                subcontractorComparisonParentNode.ChildNodes.Add(independentCostEstimateNode);
                // Only attached nodes contribute, so a subcontractor without an independent
                // estimate node adds nothing to the comparison's total.
                subcontractorComparisonParentNode.Model.AccumulateQuantity(
                    independentCostEstimateNode.Model.CumulativeTotalQuantity);
            }

            // The selected subcontractor contributes only its independent estimate; its per-item
            // estimates are skipped.
            if (subContractor.IsSelectedSubcontractor)
            {
                continue;
            }

            foreach (var item in subContractor.Items)
            {
                // The item estimate is looked up by the item's Id, while the summary below is
                // keyed by the item's CostScheduleItemId.
                var costEstimate = context.GetSubcontractorItemCostEstimate(
                    comparisonModel.Id, subContractor.Id, item.Id);
                var costScheduleItem = context.GetSubcontractorComparisonScheduleItem(item.CostScheduleItemId);
                // A missing schedule item leaves the description null and the line number 0.
                var itemNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(
                    new SubcontractorComparisonItemNodeModel(
                        subcontractorComparisonParentNode.Model.Id, context.TargetResourceRate, subContractor.Id,
                        subContractor.Name, subcontractorComparisonParentNode.Model.Name,
                        costScheduleItem?.Description, costScheduleItem?.LineNumber ?? 0, item.Id));

                // The schedule item's quantity is the last argument and is null when no schedule
                // item was found.
                var childNodes = _costEstimateProcessor.GetAssignments(context,
                    itemNode.Model.Id,
                    itemNode.Model.Name,
                    costEstimate,
                    context.GetSubcontractorItemCostEstimateSummary(comparisonModel.Id, subContractor.Id, item.CostScheduleItemId)
                        ?.CostEstimateLineSummaries?
                        .ToArray()!,
                    false,
                    (pId, celId, celNo, celDesc) => new SubcontractorComparisonItemCostEstimateLineNodeModel(
                        pId, context.TargetResourceRate, subContractor.Id, celId, celNo,
                        subContractor.Name, subcontractorComparisonParentNode.Model.Name, celDesc, null, item.Id), 
                    costScheduleItem?.Quantity);

                // Items whose estimate yields no line nodes are left out entirely; otherwise the
                // non-null cumulative totals of the line nodes, combined by SumNonNullValues, go
                // to the item node before it is attached.
                if (!childNodes.IsNullOrEmpty())
                {
                    itemNode.ChildNodes.AddRange(childNodes);
                    itemNode.Model.AccumulateQuantity(
                        childNodes
                            .SumNonNullValues(n => n.Model.CumulativeTotalQuantity));

                    subcontractorComparisonParentNode.ChildNodes.Add(itemNode);
                }
            }
        }

        // Returning null lets the caller skip comparisons that produced no child nodes.
        return subcontractorComparisonParentNode.ChildNodes.Any() ? subcontractorComparisonParentNode : null;
    }
}
