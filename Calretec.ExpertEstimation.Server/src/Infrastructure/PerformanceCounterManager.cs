/*
 * Publishes server metrics as Windows performance counters, one 64-bit counter for each value of
 * ExpertEstimationPerformanceCounterType, in a multi-instance category whose instance is named
 * after the current process. The constructor makes sure the category holds every counter,
 * rebuilding it if any is missing, and then creates a writable counter for each type. The update
 * methods write to those cached counters only while the manager is started. Dispose stops updates,
 * removes this process's instances and deletes the category.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using StartOrder = Calretec.ExpertEstimation.Domain.StartOrder;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public sealed class PerformanceCounterManager : Domain.Interfaces.IPerformanceCounterManager, IDisposable
    {
        public const string CategoryName = "Expert Estimation Server";
        public const string CategoryHelp = "Performance Counters for Expert Estimation Server";
        private bool _started;

        private readonly ConcurrentDictionary<ExpertEstimationPerformanceCounterType, PerformanceCounter>
            _performanceCountersByType;

        private readonly ExpertEstimationPerformanceCounterType[] _performanceCounterTypes;

        public StartOrder Order => StartOrder.Last;

        public PerformanceCounterManager()
        {
            _performanceCountersByType = new ConcurrentDictionary<ExpertEstimationPerformanceCounterType, PerformanceCounter>();
            // The full list of enum values drives both the category check and the counter cache,
            // so adding an enum member adds a counter named by its ToDescription text.
            _performanceCounterTypes = Enum.GetValues(typeof(ExpertEstimationPerformanceCounterType))
                .Cast<ExpertEstimationPerformanceCounterType>()
                .ToArray();
            EnsureCategoryExists();
            PrecacheCountersByType();
            _started = true;
        }

        private void PrecacheCountersByType()
        {
            var process = Process.GetCurrentProcess();
            // Including the process id keeps instances from separate server processes apart:
            // process 4120, for example, writes to instance "Expert Estimation Server [Pid:
            // 4120]".
            var identity = $"Expert Estimation Server [Pid: {process.Id}]";

            foreach (var type in _performanceCounterTypes)
            {
                // The final false opens the counter as writable, which RawValue, Increment and
                // Decrement need.
                _performanceCountersByType.TryAdd(type,
                    new PerformanceCounter(CategoryName, type.ToDescription(), identity, false));
            }
        }

        private void EnsureCategoryExists()
        {
            if (PerformanceCounterCategory.Exists(CategoryName))
            {
                // Counters can't be added to an existing category, so a category that lacks any
                // current counter is deleted and recreated with the complete set.
                if (_performanceCounterTypes.All(type =>
                    PerformanceCounterCategory.CounterExists(type.ToDescription(), CategoryName)))
                {
                    return;
                }

                PerformanceCounterCategory.Delete(CategoryName);
            }

            var perfCounterData = new CounterCreationDataCollection();
            foreach (var type in _performanceCounterTypes)
            {
                perfCounterData.Add(CreateNewCounter(type));
            }

            PerformanceCounterCategory.Create(CategoryName, CategoryHelp, PerformanceCounterCategoryType.MultiInstance, perfCounterData);
        }

        private CounterCreationData CreateNewCounter(ExpertEstimationPerformanceCounterType type)
        {
            return new CounterCreationData
            {
                CounterType = PerformanceCounterType.NumberOfItems64,
                CounterName = type.ToDescription()
            };
        }

        public void UpdateCounter(ExpertEstimationPerformanceCounterType type, long newValue)
        {
            // Before construction finishes, or after Dispose, updates are dropped silently rather
            // than touching a removed counter.
            if (!_started)
            {
                return;
            }

            if (!_performanceCountersByType.TryGetValue(type, out var counter))
            {
                return;
            }

            // RawValue replaces the value outright: UpdateCounter(type, 12) leaves the counter at
            // 12 whatever it held, unlike the relative Increment and Decrement.
            counter.RawValue = newValue;
        }

        public void IncrementCounter(ExpertEstimationPerformanceCounterType type)
        {
            if (!_started)
            {
                return;
            }

            if (!_performanceCountersByType.TryGetValue(type, out var counter))
            {
                return;
            }

            counter.Increment();
        }

        public void DecrementCounter(ExpertEstimationPerformanceCounterType type)
        {
            if (!_started)
            {
                return;
            }

            if (!_performanceCountersByType.TryGetValue(type, out var counter))
            {
                return;
            }

            counter.Decrement();
        }

        public void Dispose()
        {
            _started = false;
            foreach (var performanceCounter in _performanceCountersByType.Values)
            {
                performanceCounter.RemoveInstance();
            }

            // Deleting the category drops every counter definition, so the next instance's
            // constructor goes through the create path in EnsureCategoryExists.
            PerformanceCounterCategory.Delete(CategoryName);
        }
    }
}
