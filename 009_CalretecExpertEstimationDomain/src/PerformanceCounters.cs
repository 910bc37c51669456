using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Provides methods for updating performance counters.
/// </summary>
public static class PerformanceCounters
{
    /// <summary>
    /// It may stay null when no manager is configured, and the methods below differ in how they
    /// handle that.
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
        // Unlike UpdateCounter there is no null guard here, so this throws if no manager has been
        // set.
        _performanceCounterManager.IncrementCounter(type);
    }

    /// <summary>
    ///     Decrements a performance counter.
    /// </summary>
    /// <param name="type">The performance counter to decrement.</param>
    public static void DecrementCounter(ExpertEstimationPerformanceCounterType type)
    {
        // Like IncrementCounter, this has no null guard and needs a manager to be set first.
        _performanceCounterManager.DecrementCounter(type);
    }
}
