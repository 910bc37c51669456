/*
 * Persisted results for one matrix, identified by MatrixName and holding a mutable list of
 * per-item results.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Results
{
    public interface IMatrixCalculationResult : IGetPersisted
    {
        string MatrixName { get; }
        List<IMatrixItemCalculationResult> Results { get; }
    }
}
