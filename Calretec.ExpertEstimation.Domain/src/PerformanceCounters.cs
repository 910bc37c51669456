using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Provides methods for updating performance counters.
/// </summary>
public static class PerformanceCounters
{
    /// <summary>
    /// It may stay null when no manager is configured, and the methods below skip the update in
    /// that case.
    /// </summary>
    private static IPerformanceCounterManager _performanceCounterManager;

    /// <summary>
    ///     Sets the performance counter manager.
    /// </summary>
    /// <param name="performanceCounterManager">The performance counter manager</param>
    public static void SetPerformanceCounterManager(IPerformanceCounterManager performanceCounterManager)
    {
        _performanceCounterManager = performanceCounterManager;
    }

    /// <summary>
    ///     Updates the performance counter.
    /// </summary>
    /// <param name="type">The type of performance counter</param>
    /// <param name="newValue">The new value of the performance counter</param>
    public static void UpdateCounter(ExpertEstimationPerformanceCounterType type, long newValue)
    {
        // Updating the value is a no-op when no manager is set.
        _performanceCounterManager?.UpdateCounter(type, newValue);
    }

    /// <summary>
    ///     Increments a performance counter.
    /// </summary>
    /// <param name="type">The performance counter to increment.</param>
    public static void IncrementCounter(ExpertEstimationPerformanceCounterType type)
    {
        // Like UpdateCounter, incrementing is a no-op when no manager is set.
        _performanceCounterManager?.IncrementCounter(type);
    }

    /// <summary>
    ///     Decrements a performance counter.
    /// </summary>
    /// <param name="type">The performance counter to decrement.</param>
    public static void DecrementCounter(ExpertEstimationPerformanceCounterType type)
    {
        // Like IncrementCounter, decrementing is a no-op when no manager is set.
        _performanceCounterManager?.DecrementCounter(type);
    }
}
