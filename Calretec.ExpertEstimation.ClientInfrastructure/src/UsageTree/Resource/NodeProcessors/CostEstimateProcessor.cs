/*
 * Runs the line processor over the lines of a cost estimate and keeps the non-null results as
 * child nodes under one parent. GetUsages walks the line summaries directly, while GetAssignments
 * walks the estimate's line data models and pairs each one with its summary by id. Both methods
 * return null, not an empty array, when there are no lines to walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Extensions;
using static Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors.CostEstimateLineProcessor;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public class CostEstimateProcessor : ICostEstimateProcessor
{
    private readonly ICostEstimateLineProcessor _costEstimateLineProcessor;

    public CostEstimateProcessor(ICostEstimateLineProcessor costEstimateLineProcessor)
    {
        _costEstimateLineProcessor = costEstimateLineProcessor;
    }

    public IReadOnlyCollection<TreeNodeModel<IAmAResourceUsageTreeNode>> GetUsages(
        IResourceUsageTreeContext context,
        Guid parentNodeId,
        string parentNodeName,
        IReadOnlyCollection<Models.CostEstimate.CostEstimateLineSummaryModel> lineSummaryModels,
        bool includeQuantities,
        CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc,
        decimal? parentQuantity = 1)
    {
        if (context == null)
            throw new ArgumentNullException(nameof(context));

        // Null or empty input yields null, whereas input whose lines are all rejected yields an
        // empty array.
        if (lineSummaryModels.IsNullOrEmpty())
            return null;

        // Every line is processed with the same parent id and parentQuantity, and lines the
        // processor rejects come back null and are filtered out.
        return lineSummaryModels.Select(l =>
            _costEstimateLineProcessor.GetUsages(
                context,
                parentNodeId,
                parentNodeName,
                l,
                includeQuantities,
                costEstimateLineViewModelFunc,
                parentQuantity
            )).WithoutNullElements().ToArray();
    }

    public IReadOnlyCollection<TreeNodeModel<IAmAResourceUsageTreeNode>> GetAssignments(
        IResourceUsageTreeContext context,
        Guid parentNodeId,
        string parentNodeName,
        ICostEstimateDataModel costEstimateModel,
        IReadOnlyCollection<Models.CostEstimate.CostEstimateLineSummaryModel> lineSummaryModels,
        bool includeQuantities,
        CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc,
        decimal? parentQuantity)
    {
        if (context == null)
            throw new ArgumentNullException(nameof(context));

        if (costEstimateModel == null)
            return null;

        // Summaries are indexed by line id so that each data line can find its own, and a null
        // summary list gives an empty index.
        var lineSummaryModelById = lineSummaryModels?.ToDictionaryWithCapacity(k => k.Id, v => v)
                                     ?? new Dictionary<Guid, Models.CostEstimate.CostEstimateLineSummaryModel>();

        // An estimate with no lines returns null, as GetUsages does.
        if (costEstimateModel.Lines.IsNullOrEmpty())
            return null;

        // A data line whose id has no summary in the index is passed the dictionary default, null,
        // as its summary.
        return costEstimateModel.Lines.Select(l =>
            _costEstimateLineProcessor.GetAssignments(
                context,
                parentNodeId,
                parentNodeName,
                l,
                lineSummaryModelById.GetValueOrDefault(l.Id),
                includeQuantities,
                costEstimateLineViewModelFunc,
                parentQuantity)
        ).WithoutNullElements().ToArray();
    }
}
