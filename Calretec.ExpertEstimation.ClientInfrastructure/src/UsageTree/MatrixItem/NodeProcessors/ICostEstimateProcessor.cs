/*
 * The multi-line form of the line processor: it takes a sequence of line summaries and returns a
 * sequence of node models, for usages or for assignments.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors;

public interface ICostEstimateProcessor
{
    /// <summary>
    /// parentQuantity defaults to 1 for usages only; GetAssignments needs it passed explicitly.
    /// </summary>
    IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> GetUsages(IMatrixItemUsageTreeContext context, Guid parentNodeId, IEnumerable<CostEstimateLineSummaryModel> lineSummaryModels, bool includeQuantities, CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc, decimal? parentQuantity = 1);
    IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> GetAssignments(IMatrixItemUsageTreeContext context, Guid parentNodeId, IEnumerable<CostEstimateLineSummaryModel> lineSummaryModels, bool includeQuantities, CostEstimateLineProcessor.CostEstimateLineNodeModelFunc costEstimateLineViewModelFunc, decimal? parentQuantity);
}
