/*
 * Builds usage-tree nodes for single cost estimate lines that draw on the context's matrix item,
 * and returns null when a line does not qualify. GetUsages accepts lines that name the item
 * directly or whose entry in the context's per-line usage map contains the item, and takes the
 * quantity from that map in the second case. GetAssignments accepts only direct references. Both
 * create the node through the caller's factory delegate and, when quantities are requested,
 * multiply the line's amount by the parent quantity.
 */
using System;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors;

public sealed class CostEstimateLineProcessor : ICostEstimateLineProcessor
{
    /// <summary>
    /// Caller-supplied factory that turns a line's parent node id, id, number, description and
    /// quantity into the node model, so one processor can produce differently typed nodes for each
    /// kind of tree.
    /// </summary>
    public delegate MatrixItemUsageNodeModelBase CostEstimateLineNodeModelFunc(Guid parentNodeId,
        Guid costEstimateLineId, int costEstimateLineNumber, string costEstimateLineDescription,
        decimal? costEstimateLineQuantity);

    public TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetUsages(IMatrixItemUsageTreeContext context, Guid parentNodeId,
        CostEstimateLineSummaryModel lineSummaryModel, bool includeQuantities,
        CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc, decimal? parentQuantity = 1)
    {
        // No node is produced under a null or zero parent quantity, for excluded lines, or for
        // lines that neither name the item nor list it in the usage map; passing true turns on the
        // usage-map check.
        if (parentQuantity.IsNullOrZero() || lineSummaryModel.IsExcluded ||
            !DoesCostEstimateLineReferenceTheMatrixItem(lineSummaryModel, context, true))
        {
            return null;
        }

        var costEstimateNode = new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(
            costEstimateLineActivationContextFunc(
                parentNodeId, lineSummaryModel.Id, lineSummaryModel.LineNumber,
                lineSummaryModel.Description, lineSummaryModel.Quantity));

        // Without a matching direct identifier the line reaches the item through a formula, so its
        // quantity comes from the usage lookup.
        if (lineSummaryModel.MatrixItemIdentifier is null ||
            lineSummaryModel.MatrixItemIdentifier.MatrixName != context.MatrixName ||
            lineSummaryModel.MatrixItemIdentifier.MatrixItemName != context.MatrixItemName)
        {
            // Reaching here means the reference check passed through the usage map, so both
            // lookups find an entry and a null result reflects a null stored usage.
            var quantity = GetRelevantMatrixItemUsage(lineSummaryModel.Id, context);

            if (quantity is null)
            {
                return null;
            }

            if (!includeQuantities)
            {
                return costEstimateNode;
            }

            costEstimateNode.Model.Name += $@" (Formula Reference: {lineSummaryModel.Formula})";
            // Example: a usage of 2.5 under a parent quantity of 4 gives a node quantity of 10.
            costEstimateNode.Model.NodeQuantity = quantity * parentQuantity;
            costEstimateNode.Model.AccumulateQuantity(quantity * parentQuantity);
            return costEstimateNode;
        }

        if (!includeQuantities)
        {
            return costEstimateNode;
        }

        // Direct references use the line's ResourceQuantity rather than its Quantity; a null
        // ResourceQuantity leaves the node quantity null, because lifted decimal multiplication
        // yields null.
        costEstimateNode.Model.NodeQuantity = lineSummaryModel.ResourceQuantity * parentQuantity;
        costEstimateNode.Model.AccumulateQuantity(lineSummaryModel.ResourceQuantity * parentQuantity);
        return costEstimateNode;
    }

    public TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetAssignments(IMatrixItemUsageTreeContext context,
        Guid parentNodeId, CostEstimateLineSummaryModel lineSummaryModel,
        bool includeQuantities, CostEstimateLineNodeModelFunc costEstimateLineActivationContextFunc,
        decimal? parentQuantity)
    {
        if (context is null)
        {
            throw new ArgumentNullException(nameof(context));
        }

        // Unlike GetUsages, assignments ignore the usage map and the exclusion flag, so only lines
        // that name the item directly qualify.
        if (!DoesCostEstimateLineReferenceTheMatrixItem(lineSummaryModel, context))
        {
            return null;
        }

        var costEstimateNode = new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(
            costEstimateLineActivationContextFunc(
                parentNodeId, lineSummaryModel.Id, lineSummaryModel.LineNumber,
                lineSummaryModel.Description, lineSummaryModel.Quantity));

        if (!includeQuantities)
        {
            return costEstimateNode;
        }

        // Uses the line's Quantity, not ResourceQuantity, and parentQuantity is not checked here,
        // so a null parent makes the product null and a zero parent gives zero.
        costEstimateNode.Model.NodeQuantity = lineSummaryModel.Quantity * parentQuantity;
        costEstimateNode.Model.AccumulateQuantity(lineSummaryModel.Quantity * parentQuantity);
        return costEstimateNode;
    }

    private bool DoesCostEstimateLineReferenceTheMatrixItem(CostEstimateLineSummaryModel costEstimateLineSummaryModel,
        IMatrixItemUsageTreeContext context, bool forUsage = false)
    {
        if (costEstimateLineSummaryModel is null)
        {
            return false;
        }

        // The null-conditional chain yields null when the map or the line's entry is missing, and
        // comparing with true turns that into false, so the direct-identifier check runs instead.
        if (forUsage &&
            context.MatrixItemUsageByCostEstimateLineId?.GetValueOrDefault(costEstimateLineSummaryModel.Id)
                ?.ContainsKey(context.GetMatrixItemIdentifier()) == true)
        {
            return true;
        }

        var matrixItemIdentifier = costEstimateLineSummaryModel.MatrixItemIdentifier;
        return matrixItemIdentifier is not null && matrixItemIdentifier.MatrixName == context.MatrixName &&
               matrixItemIdentifier.MatrixItemName == context.MatrixItemName;
    }

    private decimal? GetRelevantMatrixItemUsage(Guid lineSummaryModelId, IMatrixItemUsageTreeContext context)
    {
        var matrixItemIdentifier = context.GetMatrixItemIdentifier();
        // This assumes the usage map is not null, and callers reach it only when the line has no
        // matching direct identifier.
        if (!context.MatrixItemUsageByCostEstimateLineId.TryGetValue(lineSummaryModelId, out var matrixItemUsage))
        {
            return null;
        }

        if (!matrixItemUsage.TryGetValue(matrixItemIdentifier, out var quantity))
        {
            return null;
        }

        return quantity;
    }
}
