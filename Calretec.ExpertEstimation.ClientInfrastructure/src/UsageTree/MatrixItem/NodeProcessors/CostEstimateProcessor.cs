/*
 * Applies the line processor to every line of a cost estimate and collects the resulting nodes.
 * Both methods reject a null context and return null rather than an empty sequence when there are
 * no lines. They drop lines for which the line processor returned null and copy the rest into an
 * array, so each line is processed once per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors;

public sealed class CostEstimateProcessor : ICostEstimateProcessor
{
    private readonly ICostEstimateLineProcessor _costEstimateLineProcessor;

    public CostEstimateProcessor(ICostEstimateLineProcessor costEstimateLineProcessor)
    {
        _costEstimateLineProcessor = costEstimateLineProcessor;
    }

    public IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> GetUsages(IMatrixItemUsageTreeContext context,
        Guid parentNodeId, IEnumerable<CostEstimateLineSummaryModel> lineSummaryModels,
        bool includeQuantities, CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc,
        decimal? parentQuantity = 1)
    {
        if (context is null)
        {
            throw new ArgumentNullException(nameof(context));
        }

        if (lineSummaryModels.IsNullOrEmpty())
        {
            return null;
        }

        // ToArray runs the lazy Select immediately, so later enumerations of the result do not
        // rebuild nodes; the result can still be an empty array when no line qualifies.
        return lineSummaryModels.Select(
                line => _costEstimateLineProcessor.GetUsages(context, parentNodeId, line, includeQuantities, 
                    costEstimateLineViewModelFunc, parentQuantity))
            .WithoutNullElements()
            .ToArray();
    }

    public IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> GetAssignments(IMatrixItemUsageTreeContext context,
        Guid parentNodeId, IEnumerable<CostEstimateLineSummaryModel> lineSummaryModels,
        bool includeQuantities, CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc,
        decimal? parentQuantity)
    {
        if (context is null)
        {
            throw new ArgumentNullException(nameof(context));
        }

        // Null and empty line lists both return null, so callers must test for null as well as for
        // emptiness.
        if (lineSummaryModels.IsNullOrEmpty())
        {
            return null;
        }

        return lineSummaryModels.Select(
                lineSummary => _costEstimateLineProcessor.GetAssignments(context, parentNodeId, lineSummary,
                    includeQuantities, costEstimateLineViewModelFunc, parentQuantity))
            .WithoutNullElements()
            .ToArray();
    }
}
