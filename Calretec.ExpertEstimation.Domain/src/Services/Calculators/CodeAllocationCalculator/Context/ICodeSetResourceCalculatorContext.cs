/*
 * Holds the state for allocating one resource. It contains the resource, a settable quantity, a
 * line escalation value, the group accumulation level, per-code accumulators, markups and units
 * per unit.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetResourceCalculatorContext
    {
        IUpdatableResource Resource { get; }
        /// <summary>
        /// ResourceQuantity is the only settable member, so the quantity is the one value callers
        /// can change here.
        /// </summary>
        decimal ResourceQuantity { get; set; }
        decimal LineEscalationValue { get; }
        int CurrentGroupResourceAccumulationLevel { get; }        
        Dictionary<Guid, ICodeAllocationValueAccumulator> CodeAllocationValuesByCodeId { get; }
        IDictionary<Guid, decimal> Markups { get; }
        IEnumerable<IResourceUnitPerUnit> UnitsPerUnit { get; }

    }
}
