/*
 * Adds line editing and mode changes to a cost estimate shard. Lines are removed by line number,
 * and each line operation takes a project id, while SetMode does not.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IUpdatableCostEstimate : ICostEstimate, IShard
    {
        ICostEstimateLine AddLine(System.Guid projectId);

        void InsertLine(System.Guid projectId, ICostEstimateLine line);

        void RemoveLine(System.Guid projectId, int lineNumber);

        void RemoveAllLines(System.Guid projectId);

        void SetMode(CostEstimateCalculationMode mode);
    }
}
