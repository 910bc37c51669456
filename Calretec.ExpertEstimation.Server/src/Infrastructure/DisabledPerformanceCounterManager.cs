/*
 * Implements the performance counter interface with methods that do nothing, so callers can report
 * counter changes without any counter being written.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public sealed class DisabledPerformanceCounterManager : Domain.Interfaces.IPerformanceCounterManager
    {
        public void UpdateCounter(ExpertEstimationPerformanceCounterType type, long newValue)
        {
        }

        public void IncrementCounter(ExpertEstimationPerformanceCounterType type)
        {
        }

        public void DecrementCounter(ExpertEstimationPerformanceCounterType type)
        {
        }
    }
}
