using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - CodeSet aggregate
    /// </summary>
    public interface ICodeSetCodeAllocationValue :
        ICodeCodeAllocationValueParent
    {
        ICodeSet CodeSet { get; }
        /// <summary>
        /// Per-code accumulators for the code set, keyed by code id.
        /// </summary>
        Dictionary<Guid, ICodeCodeAllocationValue> CodeUsage { get; }
    }
}
