/*
 * Builds a matrix item context directly from a matrix item, its cost estimate template and result,
 * a quantity and per-code parent values. It does not take the run context that most other builders
 * take.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using System;
    using System.Collections.Generic;
    using Context;
    using CodeAllocationCalculator.Calculators;
    using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
    using MatrixItems = Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
    using Results = Calretec.ExpertEstimation.Calculations.Results;
    using Models = Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models;

    public interface ICodeSetMatrixItemCalculatorContextBuilder : ICodeSetCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {                
        /// <summary>
        /// markups is optional and defaults to null. The codeAllocationValuesByCodeId parameter
        /// takes IMatrixItemCodeAllocationValueParent values, a different type from the
        /// ICodeAllocationValueAccumulator values exposed by the built context's
        /// CodeAllocationValuesByCodeId.
        /// </summary>
        ICodeSetMatrixItemCalculatorContext Build(MatrixItems.MatrixItem matrixItem, MatrixCostEstimateTemplate matrixCostEstimateTemplate, Results.IMatrixItemCalculationResult matrixItemCalculationResult, decimal quantity, Dictionary<Guid, Models.Accumulators.IMatrixItemCodeAllocationValueParent> codeAllocationValuesByCodeId, Dictionary<Guid, decimal> markups = null);
    }
}
