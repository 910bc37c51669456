/*
 * Builds the calculation context for one matrix item's cost estimate. It passes the shared inputs
 * to the base cost estimate context with the matrix item message source and null in the slot after
 * the parent quantity. It then keeps the item's row and column position and its map of output
 * attributes. The constructor sets every listed output attribute to zero in the variables, so each
 * one already holds a value once the context exists.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System;
    using System.Collections.Generic;
    using ExpressionLanguage.Functions;
    using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using ProjectMessageTypes;
    using Calretec.ExpertEstimation.Interfaces;

    public class MatrixItemCostEstimateCalculationContext : CostEstimateCalculationContext, IMatrixItemCostEstimateCalculationContext
    {
        public MatrixItemCostEstimateCalculationContext(
            Guid contextId,
            Variables variables,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResources,
            string parentCode,
            decimal? parentQuantity,
            int parentVertical,
            int parentHorizontal,
            IDictionary<string, Guid> outputMatrixAttributes,
            IDictionary<int, ICostEstimateLine> lines,
            IEnumerable<ICostEstimateLineCalculationResult> results,
            IMatrixItemCostEstimateLineFormulaExecutor matrixItemCostEstimateLineFormulaExecutor,
            CostEstimateCalculationMode estimateMode,
            EstimateRepresents estimateRepresents,
            IList<ProjectMessage> projectMessages)
            : base(contextId, variables, calculatedResources, parentCode, parentQuantity, null, lines, results, ProjectMessageSource.MatrixItem, matrixItemCostEstimateLineFormulaExecutor, estimateMode, estimateRepresents, projectMessages)
        {
            // Row and column come from the caller as given. The line context later hands them to
            // formulas unchanged.
            this.ParentVertical = parentVertical;
            this.ParentHorizontal = parentHorizontal;
            this.OutputAttributes = outputMatrixAttributes;
            // This runs after OutputAttributes is assigned and works on the same Variables object
            // that was given to the base constructor. With two attributes in the map, both names
            // hold zero afterwards.
            this.InitializeOutputAttributesToZeroValue(this.OutputAttributes, variables);
        }

        /// <summary>
        /// Row number of this matrix item; line formulas read it through VERTICAL or VERT.
        /// </summary>
        public int ParentVertical { get; private set; }

        /// <summary>
        /// Column number of this matrix item; line formulas read it through HORIZONTAL or HOR.
        /// </summary>
        public int ParentHorizontal { get; private set; }

        // costestimatematrixatrribute name -/- id
        public IDictionary<string, Guid> OutputAttributes { get; private set; }

        /// <summary>
        /// !! Attributes default to 0 (ZERO)!!
        /// </summary>
        private void InitializeOutputAttributesToZeroValue(IDictionary<string, Guid> outputAttributes, Variables variables)
        {
            // Only the keys (attribute names) are used here; the Guid ids are ignored. An empty
            // map leaves the variables untouched.
            outputAttributes.ForEach(attribute =>
            {
                variables.SetMatrixAttributeValue(attribute.Key, decimal.Zero);
            });
        }
    }
}
