/*
 * Declares the builder for a per-resource calculator context, combining a resource, its quantity,
 * line escalation, markups and accumulators keyed by code id.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceCalculatorContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Accumulators arrive keyed by code Guid, and markups are keyed by Guid as well. The group
        /// resource accumulation level defaults to 0 when a caller omits it.
        /// </summary>
        ICodeSetResourceCalculatorContext Build(
            IUpdatableResource resource,
            decimal resourceQuantity,
            decimal lineEscalationValue,
            Dictionary<Guid, ICodeAllocationValueAccumulator> codeAllocationValuesByCodeId,
            IDictionary<Guid, decimal> markups,
            bool calcResourceUnitsPerUnit,
            int currentGroupResourceAccumulationLevel = 0);
    }
}
