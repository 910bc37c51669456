/*
 * Costs a direct schedule item that points at a matrix item. It resolves the matrix and its
 * calculation result by matrix name, then finds the matrix item and its result by item name and
 * fetches the item's cost estimate template. From these it builds a matrix item context carrying
 * the item quantity and the item's code usages, and passes that context to the matrix item
 * processor. Every missing piece throws with the names involved, while items outside direct
 * schedules or without a matrix identifier are skipped.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class CostScheduleItemMatrixItemCostElementProcessor : ICostScheduleItemMatrixItemCostElementProcessor
    {
        private readonly IMatrixItemCostElementProcessor _matrixItemCostElementProcessor;

        private readonly ICodeSetMatrixItemCalculatorContextBuilder _codeSetMatrixItemCalculatorContextBuilder;

        public CostScheduleItemMatrixItemCostElementProcessor
        (
            IMatrixItemCostElementProcessor matrixItemCostElementProcessor,
            ICodeSetMatrixItemCalculatorContextBuilder codeSetMatrixItemCalculatorContextBuilder
        )
        {
            _matrixItemCostElementProcessor = matrixItemCostElementProcessor;
            _codeSetMatrixItemCalculatorContextBuilder = codeSetMatrixItemCalculatorContextBuilder;
        }

        public void Process
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext
        )
        {
            // The cost-estimate processor skips every item that has a matrix identifier, so this
            // step and that one never both cost the same item.
            if (itemContext.CostScheduleType != CostScheduleType.DirectCostSchedule || itemContext.DirectScheduleItem?.MatrixItemIdentifier == null)
            {
                return;
            }

            var matrixName = itemContext.DirectScheduleItem.MatrixItemIdentifier.MatrixName;
            var matrixItemName = itemContext.DirectScheduleItem.MatrixItemIdentifier.MatrixItemName;

            // Matrices and results are both keyed by matrix name and both must exist. Checking
            // ContainsKey before the indexer gives a descriptive exception instead of
            // KeyNotFoundException.
            if (!context.Matrices.ContainsKey(matrixName))
            {
                throw new ExpertEstimationException("Required Matrix is missing. (Matrix Name: " + matrixName + ")");
            }

            var matrix = context.Matrices[matrixName];

            if (!context.MatrixResults.ContainsKey(matrixName))
            {
                throw new ExpertEstimationException("Required Matrix Result is missing. (Matrix Name: " + matrixName + ")");
            }

            var matrixCalculationResult = context.MatrixResults[matrixName];

            // Matrix item names are matched by calvetro string comparison. SingleOrDefault also
            // throws if a name appears more than once in the list.
            var matrixItem = matrix.MatrixItemList.Items.SingleOrDefault(mi => mi.MatrixItemName == itemContext.DirectScheduleItem.MatrixItemIdentifier.MatrixItemName);
            if (matrixItem == null)
            {
                throw new ExpertEstimationException("Required Matrix Item does not exist in Matrix " + matrixName + ". (Matrix Item Name: " + matrixItemName + ")");
            }

            // Results are matched by the same name test, so a duplicate result name also makes
            // SingleOrDefault throw.
            var matrixItemResult = matrixCalculationResult.Results.SingleOrDefault(r => r.MatrixItemName == itemContext.DirectScheduleItem.MatrixItemIdentifier.MatrixItemName);
            if (matrixItemResult == null)
            {
                throw new ExpertEstimationException("Required Matrix Item Result does not exist in Matrix " + matrixName + ". (Matrix Item Name: " + matrixItemName + ")");
            }

            var matrixCostEstimateTemplate = matrix.GetTemplate(matrixItem.MatrixCostEstimateTemplateId);
            if (matrixCostEstimateTemplate == null)
            {
                throw new ExpertEstimationException($"Required Matrix Cost Estimate Template does not exist in Matrix {matrixName}. (Matrix Cost Estimate Template Id: {matrixItem.MatrixCostEstimateTemplateId})");
            }

            // Estimated quantity wins over quantity, with 0 as the last fallback: an estimated
            // quantity of null with a quantity of 5 gives 5, and both null gives 0.
            var itemQuantity = itemContext.DirectScheduleItem.EstimatedQuantity ??
                               itemContext.DirectScheduleItem.Quantity ??
                               0;

            // Code usages keep the same code-id keys, and their values are cast with as, so a
            // value that does not implement IMatrixItemCodeAllocationValueParent becomes null
            // instead of throwing.
            var matrixItemContext = _codeSetMatrixItemCalculatorContextBuilder.Build
            (
                matrixItem,
                matrixCostEstimateTemplate,
                matrixItemResult,
                itemQuantity,
                itemContext.CostScheduleItemUsagesByCodeId.ToDictionaryWithCapacity
                (
                    usage => usage.Key,
                    usage => usage.Value as IMatrixItemCodeAllocationValueParent
                ));

            _matrixItemCostElementProcessor.Process
            (
                context,
                itemContext,
                matrixItemContext
            );
        }
    }
}
