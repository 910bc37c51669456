/*
 * Keeps a per-project, in-memory working copy of metric calculation sheet results that callers
 * edit before the results are persisted. GetForWriteInternal loads a project's results from the
 * repository into the cache. Add, Remove and Replace work only on a project already loaded that
 * way and throw for any other project. GetForRead returns the cached copy, including pending
 * edits, and reads the repository only for projects not in the cache. DoWriteBack pushes each
 * cached project's results into its aggregate and can also stamp the last-calculated time.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.Exceptions.Metrics;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Controller.Metrics
{
#pragma warning disable CS0618
    public class MetricsCalculationResultControllerService
        : ControllerServiceBase<IMetricCalculationSheetCalculationResultDomainModel>, IMetricsCalculationResultControllerService
    {
        /// <summary>
        /// Used both to load aggregates into the cache and to fetch them again during write-back.
        /// </summary>
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;

        /// <summary>
        /// Called once per cached project during write-back, and only while the stamp flag is set.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;

        /// <summary>
        /// The outer key is the project ID and the inner key is each result's ID. A project gets an
        /// entry only through GetForWriteInternal.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, IMetricCalculationSheetCalculationResultDomainModel>> _cachedCalculationSheetResults = 
            new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, IMetricCalculationSheetCalculationResultDomainModel>>();

        /// <summary>
        /// The field is private and this class only ever sets it to true, so after
        /// UpdateLastCalculatedOnWriteBack runs, every later write-back by this instance stamps
        /// LastCalculated.
        /// </summary>
        private bool _updateLastCalculatedOnWriteBack = false;

        public MetricsCalculationResultControllerService(IMetricCalculationResultsRepository metricCalculationResultsRepository, Func<DateTimeOffset> systemTime)
        {
            _metricCalculationResultsRepository = metricCalculationResultsRepository;
            _systemTime = systemTime;
        }

        /// <summary>
        /// For a cached project, doNotCache is ignored and the working copy is returned. Otherwise
        /// the repository aggregate is read and each entity is translated.
        /// </summary>
        public IMetricCalculationSheetCalculationResultDomainModel[] GetForRead(Guid projectId, bool doNotCache = false)
        {
            if (_cachedCalculationSheetResults.TryGetValue(projectId, out var cachedResults))
            {
                return cachedResults.Values.ToArray();
            }

            return _metricCalculationResultsRepository
                .GetForRead(projectId, doNotCache)
                .Results
                .Select(MetricsCalculationResultDomainModelTranslation.ToDomainModel)
                .ToArray();
        }

        /// <summary>
        /// Models are inserted one at a time. If the second of three has an ID already present, the
        /// first stays added and the third is never tried.
        /// </summary>
        public void Add(Guid projectId, params IMetricCalculationSheetCalculationResultDomainModel[] models)
        {
            if (!_cachedCalculationSheetResults.TryGetValue(projectId, out var calculationSheetResultsById) || calculationSheetResultsById == null)
            {
                throw new MetricResultAttemptedAddWithoutWriteLockException();
            }

            foreach (var model in models)
            {
                if (!calculationSheetResultsById.TryAdd(model.Id, model))
                {
                    throw new MetricResultIdAlreadyExists(model.Id);
                }
            }
        }

        /// <summary>
        /// IDs not in the cache are skipped. Removing {A, X} when only A is cached returns just A's
        /// model.
        /// </summary>
        public IMetricCalculationSheetCalculationResultDomainModel[] Remove(Guid projectId, params Guid[] ids)
        {
            if (!_cachedCalculationSheetResults.TryGetValue(projectId, out var metricCalculationResultsById) || metricCalculationResultsById == null)
            {
                throw new MetricResultAttemptedRemoveWithoutWriteLockException();
            }

            // The loaded-project check runs first, so an unloaded project throws even when the ID
            // list is empty.
            if (ids.IsNullOrEmpty())
            {
                return Array.Empty<IMetricCalculationSheetCalculationResultDomainModel>();
            }

            var removedMetrics = new List<IMetricCalculationSheetCalculationResultDomainModel>();
            ids.ForEach(
                i =>
                {
                    if (metricCalculationResultsById.TryRemove(i, out var removedMetric))
                    {
                        removedMetrics.Add(removedMetric);
                    }
                }
            );

            return removedMetrics.ToArray();
        }

        /// <summary>
        /// Clears the project's cached results, then adds the given models. If an ID repeats within
        /// the models, the exception comes after the clear and leaves only the models added before
        /// it.
        /// </summary>
        public void Replace(Guid projectId, params IMetricCalculationSheetCalculationResultDomainModel[] models)
        {
            if (!_cachedCalculationSheetResults.TryGetValue(projectId, out var metricCalculationResultsById) || metricCalculationResultsById == null)
            {
                throw new MetricResultAttemptedReplaceWithoutWriteLockException();
            }

            metricCalculationResultsById.Keys.ForEach(
                i =>
                {
                    metricCalculationResultsById.TryRemove(i, out _);
                }
            );

            foreach (var model in models)
            {
                if (!metricCalculationResultsById.TryAdd(model.Id, model))
                {
                    throw new MetricResultIdAlreadyExists(model.Id);
                }
            }
        }

        /// <summary>
        /// GetOrAdd runs the factory only when the project has no entry. Later calls return the
        /// cached, possibly edited, models without reloading from the repository.
        /// </summary>
        protected override IMetricCalculationSheetCalculationResultDomainModel[] GetForWriteInternal(Guid projectId, IUnitOfWork unitOfWork)
        {
            return _cachedCalculationSheetResults.GetOrAdd(
                projectId,
                _ => new ConcurrentDictionary<Guid, IMetricCalculationSheetCalculationResultDomainModel>(
                        _metricCalculationResultsRepository
                            .GetForWrite(projectId, unitOfWork)
                            .Results.Select(MetricsCalculationResultDomainModelTranslation.ToDomainModel)
                            .Select(i => new KeyValuePair<Guid, IMetricCalculationSheetCalculationResultDomainModel>(i.Id, i))
                    )
            ).Values.ToArray();
        }

        /// <summary>
        /// Every cached project is written, whether or not it was edited. Its aggregate is fetched
        /// through the given unit of work and receives the full translated set of cached models.
        /// </summary>
        protected override void DoWriteBack(IUnitOfWork unitOfWork)
        {
            foreach (var cachedEntry in _cachedCalculationSheetResults)
            {
                MetricCalculationResults metricCalculationResultsAggregate = _metricCalculationResultsRepository.GetForWrite(cachedEntry.Key, unitOfWork);
                metricCalculationResultsAggregate.SetResults(
                    cachedEntry.Value.Values.Select(MetricsCalculationResultDomainModelTranslation.ToEntity).ToArray()
                );
                if (_updateLastCalculatedOnWriteBack)
                {
                    metricCalculationResultsAggregate.LastCalculated = _systemTime();
                }
            }
        }

        /// <summary>
        /// Only sets the flag. The timestamp itself is applied in DoWriteBack, using the injected
        /// clock.
        /// </summary>
        public void UpdateLastCalculatedOnWriteBack()
        {
            _updateLastCalculatedOnWriteBack = true;
        }
    }
#pragma warning restore CS0618
}
