/*
 * Holds per-project, in-memory working copies of quotation comparisons, which callers edit through
 * Add and Remove before they are written back to the repository. A project must first be loaded by
 * GetForWriteInternal, and Add and Remove throw for any project not in the cache. Add enforces
 * unique names and IDs and raises one created fact per model. Remove raises one deleted fact per
 * call. DoWriteBack replaces each cached project's comparisons in its aggregate.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons
{
    public class QuotationComparisonControllerService :
        ControllerServiceBase<IQuotationComparisonDomainModel>,
        IQuotationComparisonControllerService
    {
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;

        /// <summary>
        /// Maps each project ID to its comparisons, keyed by comparison ID. Entries are created
        /// only by GetForWriteInternal.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, IQuotationComparisonDomainModel>> _cachedQuotationComparisons = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, IQuotationComparisonDomainModel>>();

        public QuotationComparisonControllerService(IQuotationComparisonRepository quotationComparisonRepository)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
        }
        
        /// <summary>
        /// For a cached project, doNotCache is ignored and the working copy is returned with its
        /// unsaved edits. Other projects are read from the repository and translated.
        /// </summary>
        public IQuotationComparisonDomainModel[] GetForRead(Guid projectId, bool doNotCache = false)
        {
            if (_cachedQuotationComparisons.TryGetValue(projectId, out var cachedComparisons))
            {
                return cachedComparisons.Values.ToArray();
            }

            return _quotationComparisonRepository
                .GetForRead(projectId, doNotCache)
                .Comparisons
                .Select(QuotationComparisonTranslation.ToDomainModel)
                .ToArray();
        }

        /// <summary>
        /// The repository is read and translated only when the project has no cache entry. Later
        /// calls return the cached models without reloading.
        /// </summary>
        protected override IQuotationComparisonDomainModel[] GetForWriteInternal(Guid projectId, IUnitOfWork unitOfWork)
        {
            return _cachedQuotationComparisons.GetOrAdd(
                projectId,
                _ => new ConcurrentDictionary<Guid, IQuotationComparisonDomainModel>(
                    _quotationComparisonRepository
                        .GetForWrite(projectId, unitOfWork)
                        .Comparisons.Select(QuotationComparisonTranslation.ToDomainModel)
                        .Select(i => new KeyValuePair<Guid, IQuotationComparisonDomainModel>(i.Id, i))
                )
            ).Values.ToArray();
        }

        /// <summary>
        /// Every cached project is written, whether or not it was edited. Its translated
        /// comparisons are passed to ReplaceQuotationComparisons within the given unit of work.
        /// </summary>
        protected override void DoWriteBack(IUnitOfWork unitOfWork)
        {
            foreach (var cachedEntry in _cachedQuotationComparisons)
            {
                _quotationComparisonRepository
                    .GetForWrite(cachedEntry.Key, unitOfWork)
                    .ReplaceQuotationComparisons(
                        cachedEntry.Value.Values.Select(QuotationComparisonTranslation.ToEntity).ToArray()
                    );
            }
        }

        public void Add(Guid projectId, params IQuotationComparisonDomainModel[] models)
        {
            if (!_cachedQuotationComparisons.TryGetValue(projectId, out var quotationComparisonsById) || quotationComparisonsById == null)
            {
                throw new QuotationComparisonAttemptedAddWithoutWriteLockException();
            }

            // Names within the incoming batch are compared after trimming, so " Alpha" and "Alpha
            // " count as duplicates and nothing is added.
            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(models, model => model.Name.Trim(), out var duplicates))
            {
                throw new IncomingQuotationComparisonNameConflictException(duplicates);
            }
            // Incoming names are then checked against the project's existing comparisons, using
            // Name as given rather than trimmed.
            var commonItems = DuplicateDetectionHelper.DetectCommonItemsInExistingCollection(quotationComparisonsById.Values, models, model => model.Name).ToArray();
            if (commonItems.Any())
            {
                throw new QuotationComparisonNameConflictException(commonItems.ToArray());
            }
            // Both name checks finish before any insert. An ID clash partway through the loop
            // still leaves earlier models added and their created facts already raised.
            foreach (var model in models)
            {
                if (!quotationComparisonsById.TryAdd(model.Id, model))
                {
                    throw new QuotationComparisonIdAlreadyExistsException(model.Id);
                }
                DomainFacts.Raise(new QuotationComparisonCreated(projectId, model));
            }
        }

        public IQuotationComparisonDomainModel[] Remove(Guid projectId, params Guid[] ids)
        {
            if (!_cachedQuotationComparisons.TryGetValue(projectId, out var quotationComparisonsById) || quotationComparisonsById == null)
            {
                throw new QuotationComparisonAttemptedRemoveWithoutWriteLockException();
            }

            // A null or empty ID list returns early without raising a deleted fact, but only after
            // the loaded-project check has passed.
            if (ids.IsNullOrEmpty())
            {
                return Array.Empty<IQuotationComparisonDomainModel>();
            }

            var removedQuotationComparisons = new List<IQuotationComparisonDomainModel>();
            ids.ForEach(
                i =>
                {
                    if (quotationComparisonsById.TryRemove(i, out var removedQuotationComparison))
                    {
                        removedQuotationComparisons.Add(removedQuotationComparison);
                    }
                });
            
            // For a non-empty ID list, the fact is raised even when none of the IDs were found, in
            // which case it carries an empty array.
            DomainFacts.Raise(new QuotationComparisonsDeleted(projectId, removedQuotationComparisons.ToArray()));
            
            return removedQuotationComparisons.ToArray();
        }
    }
}
