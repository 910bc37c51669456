/*
 * Builds the context for a matrix item calculated against a matrix cost estimate template. The
 * constructor turns the incoming per-code parent values into three dictionaries keyed by the same
 * code ids: matrix item usages, general accumulators, and cost estimate values derived from those
 * accumulators. Markups default to an empty dictionary when none are given, so the context never
 * holds null there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetMatrixItemCalculatorContextBuilder
        : ICodeSetMatrixItemCalculatorContextBuilder
    {
        /// <summary>
        /// markups is optional. Omitting it or passing null gives the context an empty markup
        /// dictionary.
        /// </summary>
        public ICodeSetMatrixItemCalculatorContext Build(
            MatrixItem matrixItem,
            MatrixCostEstimateTemplate matrixCostEstimateTemplate,
            IMatrixItemCalculationResult matrixItemCalculationResult,
            decimal quantity,
            Dictionary<Guid, IMatrixItemCodeAllocationValueParent> codeAllocationValuesByCodeId,
            Dictionary<Guid, decimal> markups = null
        )
        {
            return new CodeSetMatrixItemCalculatorContext(
                matrixItem,
                matrixCostEstimateTemplate,
                matrixItemCalculationResult,
                quantity,
                codeAllocationValuesByCodeId,
                markups
            );
        }

        private class CodeSetMatrixItemCalculatorContext : ICodeSetMatrixItemCalculatorContext
        {
            public CodeSetMatrixItemCalculatorContext(
                MatrixItem matrixItem,
                MatrixCostEstimateTemplate matrixCostEstimateTemplate,
                IMatrixItemCalculationResult matrixItemCalculationResult,
                decimal quantity,
                Dictionary<Guid, IMatrixItemCodeAllocationValueParent> codeAllocationValuesByCodeId,
                Dictionary<Guid, decimal> markups = null
            )
            {
                MatrixItem = matrixItem;
                MatrixCostEstimateTemplate = matrixCostEstimateTemplate;
                MatrixItemCalculationResult = matrixItemCalculationResult;
                // This reads the MatrixItem property, so it must stay after that assignment. Each
                // code id gets its own MatrixItemCodeAllocationValue. It is a separate instance
                // from the one created for CodeAllocationValuesByCodeId below, although both wrap
                // the same parent value.
                MatrixItemUsagesByCodeId = codeAllocationValuesByCodeId.ToDictionaryWithCapacity(
                    kvp => kvp.Key,
                    kvp => (IMatrixItemCodeAllocationValue) new MatrixItemCodeAllocationValue(
                        MatrixItem,
                        kvp.Value
                    )
                );
                Quantity = quantity;
                // The null check is what lets callers leave markups out and still read Markups
                // safely.
                Markups = markups ?? new Dictionary<Guid, decimal>();
                CodeAllocationValuesByCodeId = codeAllocationValuesByCodeId.AsEnumerable()
                    .ToDictionaryWithCapacity(
                        kvp => kvp.Key,
                        kvp => (ICodeAllocationValueAccumulator) new MatrixItemCodeAllocationValue(
                            matrixItem,
                            kvp.Value
                        )
                    );
                // Built from CodeAllocationValuesByCodeId, so it has to run after that dictionary
                // is assigned. Each accumulator is paired with the template's CostEstimate. The
                // dynamic cast lets the constructor overload be picked from the accumulator's
                // runtime type, MatrixItemCodeAllocationValue, rather than the interface type.
                CostEstimateCodeAllocationValues = CodeAllocationValuesByCodeId
                    .AsEnumerable()
                    .ToDictionaryWithCapacity(
                        kvp => kvp.Key,
                        kvp => (ICostEstimateCodeAllocationValue) new CostEstimateCodeAllocationValue(
                            matrixCostEstimateTemplate.CostEstimate,
                            (dynamic) kvp.Value
                        )
                    );
            }

            public MatrixItem MatrixItem { get; }
            public MatrixCostEstimateTemplate MatrixCostEstimateTemplate { get; }
            public IMatrixItemCalculationResult MatrixItemCalculationResult { get; }

            /// <summary>
            /// Holds the same code ids as CodeAllocationValuesByCodeId, but with distinct wrapper
            /// objects.
            /// </summary>
            public Dictionary<Guid, IMatrixItemCodeAllocationValue> MatrixItemUsagesByCodeId { get; }
            public decimal Quantity { get; }
            /// <summary>
            /// The values are MatrixItemCodeAllocationValue instances typed as general
            /// accumulators.
            /// </summary>
            public Dictionary<Guid, ICodeAllocationValueAccumulator> CodeAllocationValuesByCodeId { get; }
            public Dictionary<Guid, decimal> Markups { get; }

            /// <summary>
            /// Has one entry per code id in CodeAllocationValuesByCodeId. It is assigned only in
            /// the constructor despite the private setter.
            /// </summary>
            public IDictionary<Guid, ICostEstimateCodeAllocationValue> CostEstimateCodeAllocationValues { get; private set; }
        }
    }
}
