/*
 * Keeps a per-project in-memory working copy of metric domain models. The copy is loaded from the
 * repository on the write path, changed by Add and Remove, and written back as a full replacement.
 * GetForWriteInternal must run for a project before Add or Remove, because both throw when the
 * project has no cache entry. Add raises one fact per added metric, and Remove raises one fact per
 * call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.Exceptions.Metrics;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;

public class MetricsControllerService :
    ControllerServiceBase<IMetricDomainModel>,
    IMetricsControllerService
{
    /// <summary>
    /// The outer key is the project id and the inner key is the metric id; outer entries are
    /// created only in GetForWriteInternal and are never removed here.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, IMetricDomainModel>> _cachedMetrics = new();
    private readonly IMetricRepository _metricRepository;

    public MetricsControllerService(IMetricRepository metricRepository) => this._metricRepository = metricRepository;

    public IMetricDomainModel[] GetForRead(Guid projectId, bool doNotCache = false)
    {
        // Once a project is loaded for write, reads return its pending changes from the cache.
        if (this._cachedMetrics.TryGetValue(projectId, out ConcurrentDictionary<Guid, IMetricDomainModel>? cachedMetrics))
            return cachedMetrics.Values.ToArray();

        // Without a cache entry, the repository result is translated but not stored.
        return this._metricRepository
                   .GetForRead(projectId, doNotCache)
                   .Items.Select(MetricsDomainModelTranslation.ToDomainModel)
                   .ToArray();
    }

    public void Add(Guid projectId, params IMetricDomainModel[] models)
    {
        // A missing cache entry means the project was not loaded for write, so nothing is changed.
        if (!this._cachedMetrics.TryGetValue(projectId, out ConcurrentDictionary<Guid, IMetricDomainModel>? cachedMetrics) || cachedMetrics is null)
            throw new MetricAttemptedAddWithoutWriteLockException();

        // Names are trimmed first, so "Cost" and " Cost " in the same call conflict and the whole
        // call is rejected before any change.
        if (DuplicateDetectionHelper.DetectDuplicatesInCollection(models,
                                                                  model => model.Name.Trim(),
                                                                  out HashSet<string>? incomingConflictingNames))
            throw new IncomingMetricNameConflictException(incomingConflictingNames);

        string[]? outputConflictingNames =
            DuplicateDetectionHelper.DetectCommonItemsInExistingCollection(cachedMetrics.Values, models, model => model.Name)
                                    .ToArray();

        if (outputConflictingNames.Any())
            throw new ExistingMetricNameConflictException(outputConflictingNames.ToArray());

        foreach (IMetricDomainModel model in models)
        {
            // An Id clash stops the loop, but earlier models stay added and their MetricAdded
            // facts are already raised.
            if (!cachedMetrics.TryAdd(model.Id, model))
                throw new MetricIdAlreadyExistsException(model.Id);

            DomainFacts.Raise(new MetricAdded(projectId,
                                              model));
        }
    }

    public IMetricDomainModel[] Remove(Guid projectId, params Guid[] ids)
    {
        if (!this._cachedMetrics.TryGetValue(projectId, out ConcurrentDictionary<Guid, IMetricDomainModel>? metricsById) || metricsById is null)
            throw new MetricAttemptedRemoveWithoutWriteLockException();

        // A null or empty id list returns early, and no MetricsRemoved fact is raised.
        if (ids.IsNullOrEmpty())
            return Array.Empty<IMetricDomainModel>();

        List<IMetricDomainModel> removedMetrics = new();

        // Unknown ids are skipped: removing {A, B} when only A is cached returns [A].
        ids.ForEach(i =>
                    {
                        if (metricsById.TryRemove(i,
                                                  out IMetricDomainModel? metric))
                            removedMetrics.Add(metric);
                    });

        // The fact is raised even when no id matched, and it then carries an empty array.
        DomainFacts.Raise(new MetricsRemoved(projectId,
                                             removedMetrics.ToArray()));

        return removedMetrics.ToArray();
    }

    /// <summary>
    /// The repository is read only when the project has no entry; an existing entry keeps its
    /// pending changes. The dictionary constructor throws if two loaded metrics share an Id.
    /// </summary>
    protected override IMetricDomainModel[] GetForWriteInternal(Guid         projectId,
                                                                IUnitOfWork? unitOfWork) =>
        this._cachedMetrics
            .GetOrAdd(projectId,
                      _ => new ConcurrentDictionary<Guid, IMetricDomainModel>(this._metricRepository
                                                                                  .GetForWrite(projectId, unitOfWork)
                                                                                  .Items.Select(MetricsDomainModelTranslation
                                                                                                   .ToDomainModel)
                                                                                  .Select(i => new KeyValuePair<Guid, IMetricDomainModel>(i.Id,
                                                                                               i))))
            .Values.ToArray();

    /// <summary>
    /// Each cached project's repository set is replaced as a whole, so removals take effect by
    /// omission, and the cache is kept afterwards.
    /// </summary>
    protected override void DoWriteBack(IUnitOfWork unitOfWork)
    {
        foreach (KeyValuePair<Guid, ConcurrentDictionary<Guid, IMetricDomainModel>> kvp in this._cachedMetrics)
            this._metricRepository.GetForWrite(kvp.Key, unitOfWork)
                .ReplaceMetrics(kvp.Value.Values
                                   .Select(MetricsDomainModelTranslation.ToEntity)
                                   .ToArray());
    }
}
