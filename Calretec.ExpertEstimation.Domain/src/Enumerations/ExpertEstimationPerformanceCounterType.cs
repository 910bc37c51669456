/*
 * Performance counter kinds. Each carries a System.ComponentModel Description attribute that gives
 * a readable name, such as "Open Projects" for OpenProjectCount.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Domain.Enumerations
{
    public enum ExpertEstimationPerformanceCounterType
    {
        [Description("Unit of Work Count")] UnitOfWorkCount,
        [Description("Concurrent Calculations")] ConcurrentCalculationsCount,
        [Description("Open Projects")] OpenProjectCount,
        [Description("Connected Clients")] ConnectedClientCount,
        [Description("Cached Aggregates")] CachedAggregateCount,
    }
}
