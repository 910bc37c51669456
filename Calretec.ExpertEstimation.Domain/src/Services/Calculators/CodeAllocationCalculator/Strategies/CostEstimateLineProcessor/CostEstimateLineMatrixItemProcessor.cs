/*
 * Sends a cost estimate line that points at a matrix item into matrix item cost element
 * processing. Process looks up five things in order, each by name or id: the matrix and its result
 * in the shared resource usage context, then the item, the item's result and its cost estimate
 * template. It throws ExpertEstimationException at the first one that is missing. It then builds a
 * matrix item calculator context from these, the line's quantity, its per-code usages and its
 * markups. That context goes to the injected cost element processor along with the same usage and
 * schedule item contexts.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostEstimateLineProcessor
{
    public class CostEstimateLineMatrixItemProcessor : ICostEstimateLineProcessor, IAmACodeAllocationCalculatorDependency
    {
        private readonly IMatrixItemCostElementProcessor _matrixItemCostElementProcessor;
        private readonly ICodeSetMatrixItemCalculatorContextBuilder _codeSetMatrixItemCalculatorContextBuilder;

        public CostEstimateLineMatrixItemProcessor(IMatrixItemCostElementProcessor matrixItemCostElementProcessor, ICodeSetMatrixItemCalculatorContextBuilder codeSetMatrixItemCalculatorContextBuilder)
        {
            _matrixItemCostElementProcessor = matrixItemCostElementProcessor;
            _codeSetMatrixItemCalculatorContextBuilder = codeSetMatrixItemCalculatorContextBuilder;
        }

        /// <summary>
        /// Process repeats this HasMatrixItem check, so calling it for a line without a matrix item
        /// does nothing instead of failing.
        /// </summary>
        public bool CanExecute(ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext)
        {
            return costEstimateLineCalculatorContext.HasMatrixItem;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext)
        {
            if (!costEstimateLineCalculatorContext.HasMatrixItem)
            {
                return;
            }

            var matrixName = costEstimateLineCalculatorContext.CostEstimateLine.MatrixItemIdentifier.MatrixName;
            var matrixItemName = costEstimateLineCalculatorContext.CostEstimateLine.MatrixItemIdentifier.MatrixItemName;

            // Both the matrix definition and its calculated results must already be in the context
            // under the same name. They are checked separately so the message names the one that
            // is absent.
            if (!context.Matrices.ContainsKey(matrixName))
            {
                throw new ExpertEstimationException("Matrix " + matrixName + " does not exist.");
            }
            if (!context.MatrixResults.ContainsKey(matrixName))
            {
                throw new ExpertEstimationException("Matrix Result for Matrix " + matrixName + " does not exist.");
            }
            
            var matrix = context.Matrices[matrixName];
            var matrixResult = context.MatrixResults[matrixName];
            
            // Find the matrix item for the particular cost estimate line
            var matrixItemModel = matrix.MatrixItemList.Items.SingleOrDefault(mi => mi.MatrixItemName == matrixItemName);
            // SingleOrDefault above throws InvalidOperationException if two items share a name, so
            // item names must be unique within a matrix. No match gives null and ends here.
            if (matrixItemModel == null)
            {
                throw new ExpertEstimationException("Matrix Item " + matrixItemName + " in Matrix " + matrixName + " does not exist.");
            }

            // Results are matched to the item by the same name, under the same uniqueness rule.
            var matrixItemResult = matrixResult.Results.SingleOrDefault(r => r.MatrixItemName == matrixItemName);
            if (matrixItemResult == null)
            {
                throw new ExpertEstimationException("Matrix Item Result for Matrix Item " + matrixItemName + " in Matrix " + matrixName + " does not exist.");
            }

            // Get the template for the Matrix Item
            var templateModel = matrix.GetTemplate(matrixItemModel.MatrixCostEstimateTemplateId, false);
            if(templateModel == null)
            {
                throw new ExpertEstimationException($"Cost Estimate Template (Id: {matrixItemModel.MatrixCostEstimateTemplateId}) in Matrix {matrixName} does not exist.");
            }

            // Get the quantity from the cost estimate line
            var quantity = costEstimateLineCalculatorContext.CostEstimateLineCalculationResult.ResourceQuantity.GetValueOrDefault();

            // A line with no resource quantity gets 0 from GetValueOrDefault above. Each usage is
            // cast to IMatrixItemCodeAllocationValueParent, so a usage that does not implement it
            // raises InvalidCastException here. The keys stay the same code ids.
            var codeAllocationValuesByCodeId = costEstimateLineCalculatorContext.CostEstimateLineUsagesByCodeId.ToDictionaryWithCapacity(usage => usage.Key, usage => (IMatrixItemCodeAllocationValueParent)usage.Value);
            var markups = costEstimateLineCalculatorContext.Markups;

            // Built only after every lookup has succeeded, so the element processor never gets a
            // line with incomplete matrix data.
            var matrixItemCalculationCalculatorContext = _codeSetMatrixItemCalculatorContextBuilder.Build(matrixItemModel, templateModel, matrixItemResult, quantity, codeAllocationValuesByCodeId, markups);
            _matrixItemCostElementProcessor.Process(context, itemContext, matrixItemCalculationCalculatorContext);
        }
    }
}
