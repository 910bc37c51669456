/*
 * Keeps per-project caches of quotation comparison calculation results and writes them back at
 * commit. GetForWrite loads a project's results from the repository into the cache and schedules
 * the write-back. Add, Remove and Replace then edit that cache, and they throw if the project was
 * not loaded for write first. GetForRead serves the cache when present, otherwise reads the
 * repository directly. Before commit, DoWriteBack pushes every cached project into its repository
 * aggregate and may stamp LastCalculated from the injected clock.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisonCalculationResults;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

#nullable enable


namespace Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons
{
    public class QuotationComparisonCalculationResultControllerService : ControllerServiceBase<IQuotationComparisonCalculationResultDomainModel>, IQuotationComparisonCalculationResultControllerService
    {
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;
        /// <summary>
        /// Called once per cached project during write-back, and only when the LastCalculated flag
        /// is set.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;
        /// <summary>
        /// Set by UpdateLastCalculatedOnWriteBack and never cleared in this class, so once set it
        /// applies to every project this instance writes back.
        /// </summary>
        private bool _updateLastCalculatedOnWriteBack;
        /// <summary>
        /// Outer key is project id and inner key is result id. An entry appears only after
        /// GetForWriteInternal loads that project, and its presence is the write lock that Add,
        /// Remove and Replace check.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, IQuotationComparisonCalculationResultDomainModel>> _cachedQuotationComparisonResults
            = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, IQuotationComparisonCalculationResultDomainModel>>();

        public QuotationComparisonCalculationResultControllerService(
            IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository,
            Func<DateTimeOffset> systemTime)
        {
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
            _systemTime = systemTime;
        }

        /// <summary>
        /// Cached results include edits not yet committed. doNotCache reaches only the repository
        /// path and is ignored when the project is cached. Result order follows dictionary
        /// enumeration, not insertion order.
        /// </summary>
        public IQuotationComparisonCalculationResultDomainModel[] GetForRead(Guid projectId, bool doNotCache = false)
        {
            if (_cachedQuotationComparisonResults.TryGetValue(projectId, out var quotationComparisonCalculationResultsById))
            {
                return quotationComparisonCalculationResultsById.Values.ToArray();

            }
            return _quotationComparisonCalculationResultsRepository.GetForRead(projectId, doNotCache).Results
                                                                   .Select(QuotationComparisonCalculationResultTranslation.ToDomainModel).ToArray();
        }

        /// <summary>
        /// Throws unless GetForWrite has already loaded this project into the cache.
        /// </summary>
        public void Add(Guid projectId, params IQuotationComparisonCalculationResultDomainModel[] models)
        {
            if (!_cachedQuotationComparisonResults.TryGetValue(projectId, out var quotationComparisonCalculationResultsById) || quotationComparisonCalculationResultsById is null)
            {
                throw new QuotationComparisonResultAttemptedAddWithoutWriteLockException();
            }

            AddModels(models, quotationComparisonCalculationResultsById);
        }

        public IQuotationComparisonCalculationResultDomainModel[] Remove(Guid projectId, params Guid[] ids)
        {
            if (!_cachedQuotationComparisonResults.TryGetValue(projectId, out var quotationComparisonCalculationResultsById) || quotationComparisonCalculationResultsById is null)
            {
                throw new QuotationComparisonResultAttemptedRemoveWithoutWriteLockException();
            }
            // This check comes after the lock check, so an unloaded project still throws even when
            // no ids are given.
            if (ids.IsNullOrEmpty())
            {
                return Array.Empty<IQuotationComparisonCalculationResultDomainModel>();
            }

            var removedMetrics = new List<IQuotationComparisonCalculationResultDomainModel>();
            // Ids not in the cache are skipped: for ids {A, B} with only A cached, the result
            // holds just A's model.
            ids.ForEach(i =>
            {
                if (quotationComparisonCalculationResultsById.TryRemove(i, out var removedItem))
                {
                    removedMetrics.Add(removedItem);
                }
            });
            return removedMetrics.ToArray();
        }

        /// <summary>
        /// Applies at the next write-back to all projects cached by this instance, not to a single
        /// project.
        /// </summary>
        public void UpdateLastCalculatedOnWriteBack()
        {
            _updateLastCalculatedOnWriteBack = true;
        }

        public void Replace(Guid projectId, params IQuotationComparisonCalculationResultDomainModel[] models)
        {
            if (!_cachedQuotationComparisonResults.TryGetValue(projectId, out var quotationComparisonCalculationResultsById) || quotationComparisonCalculationResultsById is null)
            {
                throw new QuotationComparisonResultAttemptedReplaceWithoutWriteLockException();
            }

            // ConcurrentDictionary.Keys returns a snapshot, so removing entries while looping over
            // it does not disturb the loop.
            quotationComparisonCalculationResultsById.Keys.ForEach(i =>
            {
                quotationComparisonCalculationResultsById.TryRemove(i, out var _);
            });
            // The cache is already emptied at this point, so a duplicate id among the new models
            // throws after the old results are gone.
            AddModels(models, quotationComparisonCalculationResultsById);
        }

        protected override IQuotationComparisonCalculationResultDomainModel[] GetForWriteInternal(Guid projectId, Domain.Interfaces.IUnitOfWork unitOfWork)
        {
            // The repository is read only the first time a project is requested. Later calls
            // return the cached, possibly edited models. Under concurrent calls the factory may
            // run more than once, but only one dictionary is kept.
            return _cachedQuotationComparisonResults.GetOrAdd(projectId, _ =>
                new ConcurrentDictionary<Guid, IQuotationComparisonCalculationResultDomainModel>(_quotationComparisonCalculationResultsRepository.GetForWrite(projectId, unitOfWork).Results
                                                                                                                                                  .Select(QuotationComparisonCalculationResultTranslation.ToDomainModel)
                                                                                                                                                  .Select(i => new KeyValuePair<Guid, IQuotationComparisonCalculationResultDomainModel>(i.Id, i)))).Values.ToArray();
        }

        protected override void DoWriteBack(Domain.Interfaces.IUnitOfWork unitOfWork)
        {
            // Covers every project cached by this instance, whether or not it was edited.
            foreach(var projectWithMetric in _cachedQuotationComparisonResults)
            {
                // Fetches the aggregate again for this unit of work, then overwrites its whole
                // result set with the translated cache contents.
                var quotationComparisonCalculationResults = _quotationComparisonCalculationResultsRepository.GetForWrite(projectWithMetric.Key, unitOfWork);
                quotationComparisonCalculationResults.ReplaceQuotationComparisonResults(projectWithMetric.Value.Values.Select(QuotationComparisonCalculationResultTranslation.ToEntity).ToArray());
                if(_updateLastCalculatedOnWriteBack)
                {
                    quotationComparisonCalculationResults.LastCalculated = _systemTime();
                }
            }
        }
        /// <summary>
        /// TryAdd fails on an id already present and turns that into an exception naming the id.
        /// Models earlier in the array remain added.
        /// </summary>
        private static void AddModels(IQuotationComparisonCalculationResultDomainModel[] models, ConcurrentDictionary<Guid, IQuotationComparisonCalculationResultDomainModel> metricCalculationResultsById)
        {
            foreach (var model in models)
            {
                if (!metricCalculationResultsById.TryAdd(model.Id, model))
                {
                    throw new QuotationComparisonResultIdAlreadyExistsException(model.Id);
                }

            }
        }
    }
}
