/*
 * Builds the usage-tree node for one matrix cost estimate template, with child nodes for its cost
 * estimate lines made by the injected cost estimate processor. The template's usages are read from
 * the context. If any usage has a project use value, the lines are rebuilt from those usages with
 * scaled quantities, and the summed project use is passed on. Otherwise the template's own line
 * summaries are passed with no total. The parent node takes its quantity from the children's
 * cumulative totals and is dropped (null) when no child remains.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
    using Models;
    using System;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
    using System.Linq;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Dtos.Matrices;
    using Calretec.ExpertEstimation.Dtos.CostSchedules;

    public class MatrixCostEstimateTemplateProcessor : IMatrixCostEstimateTemplateProcessor
    {
        private readonly ICostEstimateProcessor _costEstimateProcessor;

        public MatrixCostEstimateTemplateProcessor(ICostEstimateProcessor costEstimateProcessor)
        {
            _costEstimateProcessor = costEstimateProcessor;
        }

        /// <summary>
        /// Returns null when the cost estimate processor yields no child nodes or only null ones,
        /// so callers must handle a missing node.
        /// </summary>
        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId, Guid parentEntityId, String parentName, ICostEstimateTemplate template)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            if (template == null)
                throw new ArgumentNullException(nameof(template));

            var matrixTemplateParentNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(new MatrixCostEstimateTemplateNodeModel(parentNodeId, context.TargetResourceRate, template.Id, parentEntityId, parentName, template.Name));
            var matrixTemplateUsageDto = context.GetMatrixCostEstimateTemplateUsages(template.MatrixId, template.Id);

            // False when the usage object, its item list or every item's project use is null, so a
            // template with no recorded project use falls back to its stored lines.
            var isUsed = matrixTemplateUsageDto?.MatrixItemUsages?.Any(i => i.Usage.UseInProject != null) ?? false;

            // Used templates get lines merged from all used matrix items. Unused ones keep the
            // template's line summaries as they are.
            var cel = isUsed
                ? CreateCumulativeQuantityCostEstimateLines(matrixTemplateUsageDto.MatrixItemUsages)
                : template.CostEstimateLineSummaryModels;

            // The last argument is the total project use, with null uses counted as zero. For
            // example, uses 30, null and 10 give 40. It is null when the template is unused.
            var childNodes = _costEstimateProcessor.GetAssignments(context
                , matrixTemplateParentNode.Model.Id
                , matrixTemplateParentNode.Model.Name
                , context.GetMatrixCostEstimateTemplate(template.MatrixId, template.Id)
                , cel.ToArray()
                , isUsed
                , (pId, celId, celNo, celDesc) => new MatrixCostEstimateTemplateLineNodeModel(pId
                    , context.TargetResourceRate
                    , template.MatrixId
                    , template.Id
                    , celId
                    , celNo
                    , matrixTemplateParentNode.Model.Name
                    , celDesc)
                , isUsed ? matrixTemplateUsageDto?.MatrixItemUsages?.Sum(i => i.Usage.UseInProject.GetValueOrDefault()) : null);

            if (childNodes.IsNullOrEmpty())
                return null;

            // Null children are dropped here, but the total below is taken from the unfiltered
            // list, and SumNonNullValues skips null entries.
            matrixTemplateParentNode.ChildNodes.AddRange(childNodes.WithoutNullElements());
            matrixTemplateParentNode.Model.AccumulateQuantity(childNodes.SumNonNullValues(n => n?.Model?.CumulativeTotalQuantity));

            // If every child was null, nothing was added, so the node is discarded even though
            // childNodes was not empty.
            return matrixTemplateParentNode.ChildNodes.IsNullOrEmpty() ? null : matrixTemplateParentNode;
        }

        /// <summary>
        /// Merges the lines of every item that has a project use, keyed by LineNumber. The first
        /// line seen for a number supplies its fields, with ResourceQuantity reset to 0. Later
        /// lines with that number only add quantity.
        /// </summary>
        private IEnumerable<CostEstimateLineSummaryModel> CreateCumulativeQuantityCostEstimateLines(IEnumerable<MatrixCostEstimateTemplateUsageDto> matrixItemUsages)
        {
            var matrixToConsider = matrixItemUsages
                .Where(mi => mi.Usage.UseInProject != null);

            var dict = new Dictionary<Int32, CostEstimateLineSummaryModel>();

            foreach (var matrixItem in matrixToConsider)
            {
                foreach (var costEstimateLine in matrixItem.MatrixItemResult.CostEstimateLineSummaries)
                {
                    if (!dict.ContainsKey(costEstimateLine.LineNumber))
                        dict.Add(costEstimateLine.LineNumber, new CostEstimateLineSummaryModel(new CostEstimateLineSummaryDto())
                        {
                            Id = costEstimateLine.Id,
                            Description = costEstimateLine.Description,
                            Formula = costEstimateLine.Formula,
                            LineNumber = costEstimateLine.LineNumber,
                            MatrixItemIdentifier = costEstimateLine.MatrixItemIdentifier,
                            ResourceQuantity = 0,
                            Number = costEstimateLine.LineNumber,
                            Production = costEstimateLine.Production,
                            Quantity = costEstimateLine.Quantity,
                            ResourceId = costEstimateLine.ResourceId,
                        });

                    // Scales the line to the project use, for example use 30, line quantity 12 and
                    // item result quantity 6 give 30 * 12 / 6 = 60. A null operand or a zero item
                    // quantity makes the result null.
                    var cumulativeCel = matrixItem.MatrixItemResult.Quantity == 0 ? null : matrixItem.Usage.UseInProject * costEstimateLine.ResourceQuantity / matrixItem.MatrixItemResult.Quantity;

                    // Adding a null to the nullable total would make it null, so skipping null
                    // keeps the contributions from earlier items.
                    if (cumulativeCel != null)
                        dict[costEstimateLine.LineNumber].ResourceQuantity += cumulativeCel;
                }
            }
            
            return dict.Values;
        }
    }
}
