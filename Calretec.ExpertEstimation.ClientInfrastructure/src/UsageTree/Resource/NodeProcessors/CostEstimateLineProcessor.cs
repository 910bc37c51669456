/*
 * Builds the resource-usage tree branch for one cost-estimate line, measured against the context's
 * target resource. GetUsages tries a matrix item first, then a formula reference when there is no
 * resource, then a group resource, then the target itself, and it returns null when the line does
 * not lead to the target. Quantities flow down multiplied by parentQuantity and flow back up
 * through AccumulateQuantity into each parent's cumulative total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CostEstimateLineSummaryModel = Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate.CostEstimateLineSummaryModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public class CostEstimateLineProcessor : ICostEstimateLineProcessor
{
    /// <summary>
    /// The caller passes this factory in to create the node model for a line, and both methods call
    /// it with the parent node id and the line's id, number and description.
    /// </summary>
    public delegate ResourceUsageNodeBaseModel CostEstimateLineNodeModelFunc(
        Guid parentNodeId,
        Guid costEstimateLineId,
        int costEstimateLineNumber,
        string costEstimateLineDescription
    );

    /// <summary>
    /// This is set through a property rather than the constructor, and GetUsages dereferences it
    /// only for lines that carry a matrix item identifier.
    /// </summary>
    public IMatrixItemProcessor MatrixItemProcessor { get; set; }

    public IGroupResourceProcessor GroupResourceProcessor { get; set; }

    public TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(
        IResourceUsageTreeContext context,
        Guid parentNodeId,
        string parentNodeName,
        CostEstimateLineSummaryModel lineSummaryModel,
        bool includeQuantities,
        CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc,
        decimal? parentQuantity = 1)
    {
        // A null or zero parent quantity means nothing below this line is used, so the whole
        // branch is dropped.
        if (parentQuantity.IsNullOrZero())
            return null;

        if (lineSummaryModel.IsExcluded)
            return null;

        // The node is created before the remaining checks, so the factory runs for every
        // non-excluded line, including lines dropped afterwards.
        var item = new TreeNodeModel<IAmAResourceUsageTreeNode>(
            costEstimateLineActivationContextFunc(
                parentNodeId,
                lineSummaryModel.Id,
                lineSummaryModel.LineNumber,
                lineSummaryModel.Description)
        );

        // A matrix item identifier takes precedence over any ResourceId on the line.
        if (lineSummaryModel.MatrixItemIdentifier != null)
        {
            var matrixItem = context.AllMatrixItems.GetValueOrDefault(lineSummaryModel.MatrixItemIdentifier);
            // The line's quantity is checked here, so with parentQuantity already checked, the
            // product passed below is never null.
            if (lineSummaryModel.ResourceQuantity.IsNullOrZero() || matrixItem == null)
                return null;

            var matrix = context.MatrixById.GetValueOrDefault(matrixItem.MatrixId);
            if (matrix == null)
                return null;

            // The line's ResourceQuantity, scaled by parentQuantity, is passed down.
            var matrixItemNodeModel = MatrixItemProcessor.GetUsages(
                context,
                item.Model.Id,
                (lineSummaryModel.ResourceQuantity * parentQuantity).GetValueOrDefault(),
                matrix,
                matrixItem,
                includeQuantities
            );

            if (matrixItemNodeModel == null)
                return null;

            item.ChildNodes.Add(matrixItemNodeModel);
            // Adds the matrix subtree's cumulative total into this line node's total.
            item.Model.AccumulateQuantity(matrixItemNodeModel.Model.CumulativeTotalQuantity);
            return item;
        }

        // With neither a matrix item nor a resource, the line is treated as a formula, and its use
        // of the target comes from the quantities of the lines it references.
        if (lineSummaryModel.ResourceId == null)
        {
            var resourceUsage = GetResourceReferenceUsage(lineSummaryModel.ReferencedLineResourceUsage, context.TargetResourceId);
            if (resourceUsage == null)
                return null;

            item.Model.Name = item.Model.Name + $" (Formula Reference: {lineSummaryModel.Formula})";
            // For example, referenced usages of 3 and 5 sum to 8, and with parentQuantity 2 the
            // node quantity is 16.
            item.Model.NodeQuantity = resourceUsage * parentQuantity;
            item.Model.AccumulateQuantity(resourceUsage * parentQuantity);
            return item;
        }

        var resourceById = context.ResourcesById.GetValueOrDefault(lineSummaryModel.ResourceId.Value);
        if (resourceById == null)
            return null;

        // A group resource is expanded into its members unless the group is itself the target, in
        // which case it falls through and is counted as a leaf below.
        if (resourceById.IsGroupResource && resourceById.Id != context.TargetResourceId)
        {
            item.Model.Name = item.Model.Name + $" ({resourceById.Name})";

            // ResourceQuantity is not checked on this path, so a null quantity reaches the group
            // processor as a null product.
            TreeNodeModel<IAmAResourceUsageTreeNode> processResult = GroupResourceProcessor.GetUsages(
                context,
                item.Model.Id,
                lineSummaryModel.ResourceQuantity * parentQuantity,
                resourceById,
                includeQuantities
            );

            if (processResult == null)
                return null;

            item.ChildNodes.Add(processResult);
            item.Model.AccumulateQuantity(processResult.Model.CumulativeTotalQuantity);
            return item;
        }

        // Any other plain resource does not use the target, so the line is left out of the tree.
        if (resourceById.Id != context.TargetResourceId)
            return null;

        // Without quantities the node is still returned, but this method sets no quantity on it.
        if (!includeQuantities)
            return item;

        // For example, a ResourceQuantity of 2.5 under parentQuantity 4 records 10, and a null
        // ResourceQuantity records null because lifted decimal arithmetic propagates null.
        item.Model.NodeQuantity = lineSummaryModel.ResourceQuantity * parentQuantity;
        item.Model.AccumulateQuantity(lineSummaryModel.ResourceQuantity * parentQuantity);
        return item;
    }

    /// <summary>
    /// Unlike GetUsages, this method makes no exclusion or quantity checks and follows no matrix,
    /// formula or group links: a line is kept only when the data model's own ResourceId equals the
    /// target.
    /// </summary>
    public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(
        IResourceUsageTreeContext context,
        Guid parentNodeId,
        string parentNodeName,
        ICostEstimateLineDataModel lineModel,
        CostEstimateLineSummaryModel lineSummaryModel,
        bool includeQuantities,
        CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc,
        decimal? parentQuantity)
    {
        if (context == null)
            throw new ArgumentNullException(nameof(context));
        if (lineModel == null)
            throw new ArgumentNullException(nameof(lineModel));

        var item = new TreeNodeModel<IAmAResourceUsageTreeNode>(
            costEstimateLineActivationContextFunc(
                parentNodeId,
                lineSummaryModel.Id,
                lineSummaryModel.LineNumber,
                lineSummaryModel.Description)
        );

        if (lineModel.ResourceId == null || lineModel.ResourceId != context.TargetResourceId)
            return null;

        if (!includeQuantities)
            return item;

        item.Model.NodeQuantity = lineSummaryModel.ResourceQuantity * parentQuantity;
        item.Model.AccumulateQuantity(lineSummaryModel.ResourceQuantity * parentQuantity);
        return item;
    }

    /// <summary>
    /// Sums the target's quantity across each referenced usage that lists it, and returns null
    /// rather than zero when none does, which makes GetUsages drop the formula line.
    /// </summary>
    private decimal? GetResourceReferenceUsage(IDictionary<Guid, ResourceUsageDataModel> referencedResourceUsage, Guid targetResourceId)
    {
        if (referencedResourceUsage.IsNullOrEmpty())
            return null;

        var referencedResourceUsageForTarget = referencedResourceUsage.Values
            .Where(ru => ru.ResourceQuantities.ContainsKey(targetResourceId))
            .ToArray();
        if (referencedResourceUsageForTarget.IsNullOrEmpty())
            return null;

        // For example, two referenced usages holding 3 and 5 for the target, plus one without it,
        // give 8.
        return referencedResourceUsageForTarget.Select(ru => ru.ResourceQuantities.GetValueOrDefault(targetResourceId)).Sum();
    }
}
