/*
 * Computes one matrix item's result by running its cost estimate template through the injected
 * cost estimate calculator. CalculateMatrixItem copies the template's lines into a new
 * CostEstimate, builds a calculation context from the caller's variables plus the template's
 * managed defines, and runs the calculator. It then derives a rate from the total and the template
 * quantity. Last, it reads each requested output matrix attribute back from the context's
 * variables.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Matrix
{
    /// <summary>
    /// Holds only the two injected collaborators, so one instance can serve many items.
    /// </summary>
    public class MatrixItemCalculatorDomainService : DomainService, IMatrixItemCalculatorDomainService
    {
        private readonly ICostEstimateCalculator _costEstimateCalculator;
        private readonly IMatrixItemCostEstimateLineFormulaExecutor _matrixItemCostEstimateLineFormulaExecutor;
        
        public MatrixItemCalculatorDomainService(
            ICostEstimateCalculator costEstimateCalculator, IMatrixItemCostEstimateLineFormulaExecutor matrixItemCostEstimateLineFormulaExecutor)
        {
            _costEstimateCalculator = costEstimateCalculator;
            _matrixItemCostEstimateLineFormulaExecutor = matrixItemCostEstimateLineFormulaExecutor;
        }

        /// <summary>
        /// Returns a result carrying the item's id and name even when nothing is calculated; the
        /// dictionaries and message list are passed to the context without being copied here.
        /// </summary>
        public IMatrixItemCalculationResult CalculateMatrixItem(
            string matrixName,
            MatrixItem item,
            MatrixCostEstimateTemplate costEstimateTemplate,
            Variables variables,
            IDictionary<string, Guid> outputMatrixAttributes,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResources,
            IDictionary<string, Guid> resourceIdsByName,
            IList<ProjectMessage> projectMessages)
        {
            var result = new MatrixItemCalculationResult(item.Id, item.MatrixItemName);

            // A template with no lines returns early, leaving Quantity, CalculatedRate, the
            // calculation result and the output values unset.
            if (!costEstimateTemplate.CostEstimate.Lines.Any())
            {
                return result;
            }

            // The copy is always marked as representing a rate, while the context below still gets
            // the template's own EstimateRepresents value.
            var costEstimate = new CostEstimate(costEstimateTemplate.CostEstimate.Lines, 
                costEstimateTemplate.CostEstimate.Mode,
                costEstimateTemplate.CostEstimate.QuestionDefines,
                costEstimateTemplate.CostEstimate.ManagedDefines,
                EstimateRepresents.Rate);
            // Starts from empty resource and matrix item usage and zero totals; the calculator
            // fills this object, and its LineResults are handed to the context.
            var costEstimateCalculationResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0, 0);

            // For matrix "Walls" and item "A1" the source reads "[Walls][A1]".
            var source = $"[{matrixName}][{item.MatrixItemName}]";

            // ToDictionary throws if two lines share a LineNumber.
            var context = new MatrixItemCostEstimateCalculationContext(
                item.Id, MergeManagedDefines(variables, costEstimate.ManagedDefines.Defines), 
                calculatedResources,
                source, 
                costEstimateTemplate.Quantity,
                item.Location.Vertical, 
                item.Location.Horizontal,
                outputMatrixAttributes,
                costEstimate.Lines.ToDictionary(l => l.LineNumber),
                costEstimateCalculationResult.LineResults,
                _matrixItemCostEstimateLineFormulaExecutor,
                costEstimateTemplate.CostEstimate.Mode,
                costEstimateTemplate.CostEstimate.EstimateRepresents,
                projectMessages);

            _costEstimateCalculator.Calculate(context, costEstimate, costEstimateCalculationResult, false);

            result.Quantity = costEstimateTemplate.Quantity;
            // A zero quantity gives a null rate instead of a DivideByZeroException; a total of 500
            // over quantity 4 gives 125.
            result.CalculatedRate = costEstimateTemplate.Quantity == 0 ? (decimal?)null : costEstimateCalculationResult.Total / costEstimateTemplate.Quantity;
            result.CostEstimateCalculationResult = costEstimateCalculationResult;
            // Runs after Calculate, so the attribute values are read as they stand once the
            // calculation has finished.
            result.OutputAttributeValues = GetOutputAttributeValues(context);

            return result;
        }

        private static IDictionary<Guid, decimal> GetOutputAttributeValues(MatrixItemCostEstimateCalculationContext context)
        {
            // Keys of OutputAttributes are attribute names and values are ids, so the result is
            // keyed by id and holds the value looked up by name; duplicate ids make ToDictionary
            // throw.
            return context.OutputAttributes.Select(oa => new { oa.Value, oa.Key, Result = context.Variables.GetMatrixAttributeValue(oa.Key) }).ToDictionary(result => result.Value, result => result.Result);
        }

        /// <summary>
        /// Builds a new Variables rather than editing the one passed in; the managed defines form
        /// its last group.
        /// </summary>
        private Variables MergeManagedDefines(Variables variables, IEnumerable<IManagedDefine> managedDefines)
        {
            // Each define's name, value, description and reference are stored in a fresh set, so
            // only this template's defines are in it.
            var managedDefineVariables = new GlobalVariables();

            foreach(var md in managedDefines)
            {
                managedDefineVariables.SetValue(md.Name, md.Value, md.Description, md.Reference);
            }

            return new Variables(
                variables.GlobalVariables,
                variables.MatrixVariables,
                variables.MatrixAttributes,
                variables.TakeOffVariables,
                variables.QuestionVariables,
                managedDefineVariables);
        }
    }
}
