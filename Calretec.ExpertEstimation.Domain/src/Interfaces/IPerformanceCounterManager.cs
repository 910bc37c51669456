/*
 * Changes performance counters selected by type, either by setting a given long value or by
 * incrementing or decrementing them.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IPerformanceCounterManager
    {
        void UpdateCounter(ExpertEstimationPerformanceCounterType type, long newValue);
        void IncrementCounter(ExpertEstimationPerformanceCounterType type);
        void DecrementCounter(ExpertEstimationPerformanceCounterType type);
    }
}
