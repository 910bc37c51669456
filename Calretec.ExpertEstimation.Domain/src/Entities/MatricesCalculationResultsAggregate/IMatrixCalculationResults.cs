/*
 * Persistable owner of matrix calculation result shards; results are set one at a time and removed
 * by matrix name, with a bool returned.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate
{
    public interface IMatrixCalculationResults : IGetPersisted, IShardOwner<MatrixCalculationResult>
    {
        void SetResult(MatrixCalculationResult result);
        bool RemoveResult(string matrixName);
    }
}
