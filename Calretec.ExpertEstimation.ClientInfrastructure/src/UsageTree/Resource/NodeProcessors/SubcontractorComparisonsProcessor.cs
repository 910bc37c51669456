/*
 * Builds the top-level node that groups every subcontractor comparison from the provider at the
 * context's target resource rate. Each comparison is handed to the comparison processor.
 * Comparisons that yield null are skipped, and the rest are attached with their cumulative totals
 * fed into the group node. The group node is returned even when no comparison contributed.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public class SubcontractorComparisonsProcessor : IResourceAssigmentTopLevelNodeProcessor,
    IResourceTreeTopLevelNodeProcessor
{
    private readonly ISubcontractorComparisonProcessor _subcontractorComparisonProcessor;
    private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;

    public SubcontractorComparisonsProcessor(ISubcontractorComparisonProcessor subcontractorComparisonProcessor,
        ISubcontractorComparisonProvider subcontractorComparisonProvider)
    {
        _subcontractorComparisonProcessor = subcontractorComparisonProcessor;
        _subcontractorComparisonProvider = subcontractorComparisonProvider;
    }

    public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId)
    {
        if (context is null)
        {
            throw new ArgumentNullException(nameof(context));
        }

        var subcontractorComparisonsParentNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(
            new SubcontractorComparisonsNodeModel(parentNodeId, context.TargetResourceRate));

        var allComparisons = _subcontractorComparisonProvider.GetAllComparisons();
        foreach (var subcontractorComparison in allComparisons)
        {
            var childNode =
                _subcontractorComparisonProcessor.GetAssignments(context,
                    subcontractorComparisonsParentNode.Model.Id,
                    subcontractorComparison);

            // A skipped comparison adds neither a child nor a quantity.
            if (childNode is null)
            {
                continue;
            }

            subcontractorComparisonsParentNode.ChildNodes.Add(childNode);
            // A child with a null cumulative total is attached but leaves the group total
            // unchanged.
            if (childNode.Model.CumulativeTotalQuantity is not null)
            {
                subcontractorComparisonsParentNode.Model.AccumulateQuantity(childNode.Model.CumulativeTotalQuantity);
            }
        }

        // Unlike the per-comparison processor, this never returns null, so callers receive an
        // empty group when no comparison applies.
        return subcontractorComparisonsParentNode;
    }
}
