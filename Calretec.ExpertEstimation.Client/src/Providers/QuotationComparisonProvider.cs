/*
 * Caches quotation comparisons, with their resources, quoters and quote lines, as models built
 * from DTOs in one dictionary guarded by a lock. Load clears the cache and publishes a Loading
 * status. It then fetches every comparison, builds the models outside the lock and stores them,
 * and the IsLoaded setter reports Initial or Loaded. Each server message handler looks up the
 * comparison through TryGetComparison, replaces or patches its model, and publishes a client
 * message naming what changed. No handler checks IsLoaded, and the edits to names, quoters, lines
 * and resources run after the lookup has released the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Dtos.Quotations.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.QuoteDetails;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationResources;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Keeps the project's quotation comparisons keyed by id, loaded from the quotation query
    /// service and kept current from the server's quotation messages; each applied message is
    /// republished as a client message so the comparison screens refresh.
    /// </summary>
    public class QuotationComparisonProvider : IQuotationComparisonProvider,
        IHandle<QuotationComparisonCreatedMessage>,
        IHandle<QuotationComparisonValueChangedMessage>,
        IHandle<QuotationComparisonsDeletedMessage>,
        IHandle<QuotationComparisonNameChangedMessage>,
        IHandle<QuotationComparisonDescriptionChangedMessage>,
        IHandle<QuotationComparisonQuoteResultsCalculatedMessage>,
        IHandle<QuotationComparisonQuotersAddedMessage>,
        IHandle<QuotationComparisonQuotersRemovedMessage>,
        IHandle<QuotationComparisonQuoteLinesUpdatedMessage>,
        IHandle<QuotationComparisonQuoteUpdatedMessage>,
        IHandle<QuotationComparisonQuoterNameChangedMessage>,
        IHandle<QuotationComparisonQuoterNotesChangedMessage>,
        IHandle<QuotationComparisonQuoterFactorChangedMessage>,
        IHandle<QuotationComparisonResourcesUpdatedMessage>
    {
        private readonly IQuotationQueryService _quotationQueryService;
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Keyed by comparison id. Models are built from DTOs and then edited by the handlers.
        /// </summary>
        private readonly Dictionary<Guid, QuotationComparisonDataModel> _comparisons = new Dictionary<Guid, QuotationComparisonDataModel>();
        /// <summary>
        /// Held only while the dictionary is read or written, not while a model's contents are
        /// changed.
        /// </summary>
        private readonly object _comparisonsLock = new object();
        /// <summary>
        /// A backing field, so the setter can publish a status message on every assignment.
        /// </summary>
        private bool _isLoaded;

        public QuotationComparisonProvider(IQuotationQueryService quotationQueryService, IClientEventBroker clientEventBroker)
        {
            _quotationQueryService = quotationQueryService;
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Every assignment publishes a status message, even when the value does not change.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            // Maps true to Loaded and false to Initial. The Loading status is published directly
            // by Load, because a bool cannot carry a third state.
            private set
            {
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(new QuotationComparisonProviderLoadingStatusChangedClientMessage(
                    _isLoaded ? ProviderLoadedStatus.Loaded : ProviderLoadedStatus.Initial));
            }
        }

        public void Clear()
        {
            lock (_comparisonsLock)
            {
                _comparisons.Clear();
            }

            // Set after the lock is released, so subscribers reacting to the Initial status find
            // the dictionary already empty.
            IsLoaded = false;
        }

        /// <summary>
        /// A cancelled load leaves the provider empty and not loaded.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            // Clearing first means readers see no comparisons while the server call runs. If the
            // call throws, the provider stays empty with Initial already published.
            Clear();
            if (cancelToken.IsCancellationRequested)
                return;

            _clientEventBroker.PublishClientMessage(new QuotationComparisonProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loading));

            // The DTOs are turned into models before the lock is taken, so the lock is held
            // neither during the server call nor while models are built.
            var comparisons = _quotationQueryService
                .GetAllQuotationsComparisons(new GetAllQuotationsComparisonsRequest())
                .QuotationComparisons
                .Select(CreateModel)
                .ToArray();

            // Checked again after the server call. A cancellation during the call discards the
            // fetched comparisons and publishes Initial a second time.
            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            lock (_comparisonsLock)
            {
                foreach (var comparison in comparisons)
                {
                    // Indexer assignment means a repeated id keeps the last comparison instead of
                    // throwing.
                    _comparisons[comparison.Id] = comparison;
                }
            }

            IsLoaded = true;
        }

        public bool TryGetComparison(Guid id, out QuotationComparisonDataModel quotationComparisonDataModel)
        {
            lock (_comparisonsLock)
            {
                return _comparisons.TryGetValue(id, out quotationComparisonDataModel);
            }
        }

        /// <summary>
        /// The array is a snapshot taken under the lock; later additions and removals do not change
        /// it.
        /// </summary>
        public QuotationComparisonDataModel[] GetAllComparisons()
        {
            lock (_comparisonsLock)
            {
                return _comparisons.Values.ToArray();
            }
        }

        /// <summary>
        /// Names are compared ignoring case and surrounding spaces; a blank name is never available.
        /// </summary>
        public bool IsQuotationComparisionNameAvailable(Guid currentComparisonId, string newName)
        {
            if (string.IsNullOrWhiteSpace(newName))
                return false;

            // The comparison being renamed is excluded, so keeping its own name or changing only
            // its case counts as available. For example, renaming to " Steel " while another
            // comparison is named "steel" returns false.
            return !GetAllComparisons().Any(c => c.Id != currentComparisonId &&
                string.Equals(c.Name?.Trim(), newName.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// QuotationComparisonId is null when no comparison holds the resource.
        /// </summary>
        public GetQuotationComparisonForResourceResponseModel GetQuotationComparisonIdForResource(Guid resourceId)
        {
            // If several comparisons hold the resource, the first in dictionary enumeration order
            // is returned.
            var comparison = GetAllComparisons().FirstOrDefault(c => c.ComparisonResources.Any(r => r.ResourceId == resourceId));
            return new GetQuotationComparisonForResourceResponseModel
            {
                ResourceId = resourceId,
                QuotationComparisonId = comparison?.Id,
            };
        }

        private static QuotationComparisonDataModel CreateModel(QuotationComparisonDto dto)
        {
            // A null resource list becomes an empty one, so a DTO without resources still yields a
            // model with an empty collection.
            var resources = (dto.QuotationResources ?? new List<QuotationComparisonResourceDto>())
                .Select(r => new QuotationComparisonResourceDataModel(r.Id, r.ResourceId, r.QuotedQuantity, r.LineNumber))
                .ToArray();
            // The ?. guards a missing QuoterList object and the ?? guards a missing Quoters
            // collection inside it; either way the model gets no quoters.
            var quoters = (dto.QuoterList?.Quoters ?? new List<QuoterDto>()).Select(CreateQuoterModel).ToArray();

            return new QuotationComparisonDataModel(dto.Id, dto.Name, dto.Description, dto.ResourceLockId, dto.SelectedQuoterName,
                dto.SelectedQuoteTotal, dto.PercentDifference, dto.Status, dto.SelectedQuoterStatus, resources,
                new QuotationComparisonQuoterListDataModel(quoters));
        }

        private static QuotationComparisonQuoterDataModel CreateQuoterModel(QuoterDto dto)
        {
            // A null QuoteLines on the quoter DTO becomes a quoter with no lines.
            return new QuotationComparisonQuoterDataModel(dto.Id, dto.Name, dto.Notes, dto.QuoterFactor, dto.SelectedQuote,
                dto.SelectedQuoteConfirmed, dto.Rank, dto.QuoteTotal, dto.PercentDifference, dto.CalculatedTotal,
                dto.IndependentCostEstimateValue, dto.Status, dto.AutomaticProportioning,
                (dto.QuoteLines ?? new List<QuoteLineDto>()).Select(CreateQuoteLineModel));
        }

        private static QuotationComparisonQuoteLineDataModel CreateQuoteLineModel(QuoteLineDto dto)
        {
            return new QuotationComparisonQuoteLineDataModel(dto.Id, dto.QuotationResourceId, dto.Comments, dto.QuotersRate, dto.Factor,
                dto.TaxImpost, dto.CalculatedRate, dto.Total, dto.PercentageAllocated, dto.RateAdjustment,
                dto.IndependentCostEstimateValue, dto.CurrencyCode, dto.QuoterId, dto.QuantityFactor, dto.FactoredQuantity,
                dto.EffectiveFactor, dto.RolledUpRate, dto.RolledUpTotal, dto.OriginalRateAdjustment, dto.OriginalSupplier,
                dto.OriginalResourceState);
        }

        private void StoreComparison(QuotationComparisonDto dto)
        {
            // The model is built before the lock is taken and replaces any held model with the
            // same id, whether or not one existed.
            var model = CreateModel(dto);
            lock (_comparisonsLock)
            {
                _comparisons[model.Id] = model;
            }
        }

        public void Handle(QuotationComparisonCreatedMessage message)
        {
            // Stored even before any load, because this handler does not check IsLoaded.
            StoreComparison(message.QuotationComparison);
            _clientEventBroker.PublishClientMessage(new QuotationComparisonCreatedClientMessage(new[] { message.QuotationComparison.Id }));
        }

        /// <summary>
        /// The message carries the whole comparison, so the held model is replaced.
        /// </summary>
        public void Handle(QuotationComparisonValueChangedMessage message)
        {
            var comparisonId = message.QuotationComparison.Id;
            // Quoter ids come from the incoming DTO, so quoters that existed only in the replaced
            // model are not named in the message. A null QuoterList gives an empty array.
            var quoterIds = message.QuotationComparison.QuoterList?.Quoters.Select(q => q.Id).ToArray() ?? Array.Empty<Guid>();
            StoreComparison(message.QuotationComparison);
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuotersUpdatedClientMessage(comparisonId, quoterIds));
            // A second message is sent because the replaced model also carries a new resource
            // collection.
            _clientEventBroker.PublishClientMessage(new QuotationResourceCollectionUpdatedClientMessage(comparisonId));
        }

        /// <summary>
        /// Only ids that were held are announced; nothing is published when none were.
        /// </summary>
        public void Handle(QuotationComparisonsDeletedMessage message)
        {
            var removedIds = new List<Guid>();
            lock (_comparisonsLock)
            {
                foreach (var id in message.ComparisonIds)
                {
                    // Remove returns false for ids that are not held, so an id repeated in the
                    // message is announced once.
                    if (_comparisons.Remove(id))
                        removedIds.Add(id);
                }
            }

            if (removedIds.Count > 0)
                _clientEventBroker.PublishClientMessage(new QuotationComparisonDeletedClientMessage(removedIds.ToArray()));
        }

        public void Handle(QuotationComparisonNameChangedMessage message)
        {
            // Messages for comparisons that are not held are dropped without any client message.
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            // The model is changed outside the lock, after TryGetComparison has released it.
            comparison.Name = message.UpdatedName;
            _clientEventBroker.PublishClientMessage(new QuotationComparisonNameUpdatedClientMessage(new[] { comparison.Id }));
        }

        public void Handle(QuotationComparisonDescriptionChangedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            comparison.Description = message.UpdatedDescription;
            _clientEventBroker.PublishClientMessage(new QuotationComparisonDescriptionUpdatedClientMessage(new[] { comparison.Id }));
        }

        /// <summary>
        /// Results for comparisons not held are skipped; the ids of those applied are announced.
        /// </summary>
        public void Handle(QuotationComparisonQuoteResultsCalculatedMessage message)
        {
            var updatedIds = new HashSet<Guid>();
            // A null results list is treated as empty and publishes nothing.
            foreach (var result in message.QuotationComparisonResults ?? new List<QuotationComparisonResultDto>())
            {
                if (!TryGetComparison(result.Id, out var comparison))
                    continue;

                comparison.UpdateResults(result);
                // A set, so a comparison that appears twice in the results is announced once.
                updatedIds.Add(comparison.Id);
            }

            if (updatedIds.Count > 0)
                _clientEventBroker.PublishClientMessage(new QuotationComparisonQuoteResultsCalculatedClientMessage(updatedIds));
        }

        public void Handle(QuotationComparisonQuotersAddedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            var quoters = comparison.QuoterList.Quoters;
            // Quoters whose id is already in the list are skipped. For example, a message with
            // quoters A and B when A is held adds and names only B.
            var newQuoters = message.NewQuoters.Where(q => quoters.All(existing => existing.Id != q.Id)).ToArray();
            quoters.AddRange(newQuoters.Select(CreateQuoterModel));
            // Published even when every quoter was already held, with an empty id array.
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuotersAddedClientMessage(comparison.Id, newQuoters.Select(q => q.Id).ToArray()));
        }

        public void Handle(QuotationComparisonQuotersRemovedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            // Every id in the message is republished, including ids the comparison did not have.
            comparison.QuoterList.Quoters.RemoveAll(q => message.RemovedQuoterIds.Contains(q.Id));
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuotersRemovedClientMessage(comparison.Id, message.RemovedQuoterIds.ToArray()));
        }

        /// <summary>
        /// Each quoter's collection is its full set of lines: held lines are updated, new lines
        /// added, and lines missing from the set removed and reported as removed.
        /// </summary>
        public void Handle(QuotationComparisonQuoteLinesUpdatedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            var updatedQuoterIds = new List<Guid>();
            var removedLinesByQuoterId = new Dictionary<Guid, Guid[]>();
            foreach (var quoterLines in message.UpdatedQuoteLineByQuoterId)
            {
                // Lines for quoters that are not in the comparison are skipped and not reported.
                var quoter = comparison.QuoterList.Quoters.FirstOrDefault(q => q.Id == quoterLines.Key);
                if (quoter == null)
                    continue;

                var lineDtos = quoterLines.Value?.QuoteLines ?? Array.Empty<QuoteLineDto>();
                // Removed ids are worked out before anything is removed, so they can be reported
                // afterwards.
                var removedLineIds = quoter.QuoteLines.Where(l => lineDtos.All(d => d.Id != l.Id)).Select(l => l.Id).ToArray();
                quoter.QuoteLines.RemoveAll(l => removedLineIds.Contains(l.Id));
                foreach (var lineDto in lineDtos)
                {
                    var line = quoter.QuoteLines.FirstOrDefault(l => l.Id == lineDto.Id);
                    if (line == null)
                        quoter.QuoteLines.Add(CreateQuoteLineModel(lineDto));
                    else
                        line.UpdateDetails(lineDto);
                }

                // Every matched quoter is reported as updated even if nothing changed. Only
                // quoters that lost lines get an entry in the removed map.
                updatedQuoterIds.Add(quoter.Id);
                if (removedLineIds.Length > 0)
                    removedLinesByQuoterId[quoter.Id] = removedLineIds;
            }

            // Published whenever the comparison is held, even if no quoter matched.
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuoteLinesUpdatedClientMessage(comparison.Id,
                updatedQuoterIds.ToArray(), removedLinesByQuoterId));
        }

        public void Handle(QuotationComparisonQuoteUpdatedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            // Each held quoter found in QuoterDtoById has its details replaced from its DTO.
            var updatedQuoterIds = UpdateQuoters(comparison, message.QuoterDtoById, (quoter, dto) => quoter.UpdateQuoterDetails(dto));
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuotersUpdatedClientMessage(comparison.Id, updatedQuoterIds));
        }

        public void Handle(QuotationComparisonQuoterNameChangedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            // The lambda adapts the id-keyed names to the shared helper. Like the notes and factor
            // handlers, this publishes the quoters-updated message even with an empty id list.
            var updatedQuoterIds = UpdateQuoters(comparison, message.UpdatedQuoterNameById, (quoter, name) => quoter.SetName(name));
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuotersUpdatedClientMessage(comparison.Id, updatedQuoterIds));
        }

        public void Handle(QuotationComparisonQuoterNotesChangedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            var updatedQuoterIds = UpdateQuoters(comparison, message.UpdatedQuoterNoteById, (quoter, notes) => quoter.SetNotes(notes));
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuotersUpdatedClientMessage(comparison.Id, updatedQuoterIds));
        }

        public void Handle(QuotationComparisonQuoterFactorChangedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            var updatedQuoterIds = UpdateQuoters(comparison, message.UpdatedQuoterFactorById, (quoter, factor) => quoter.SetQuoterFactor(factor));
            _clientEventBroker.PublishClientMessage(new QuotationComparisonQuotersUpdatedClientMessage(comparison.Id, updatedQuoterIds));
        }

        /// <summary>
        /// Updates for quoters not in the comparison are skipped; the ids of those updated are
        /// returned.
        /// </summary>
        private static Guid[] UpdateQuoters<T>(QuotationComparisonDataModel comparison, IDictionary<Guid, T> valueByQuoterId,
            Action<QuotationComparisonQuoterDataModel, T> update)
        {
            var updatedQuoterIds = new List<Guid>();
            // Iterates the comparison's quoters rather than the dictionary, so returned ids follow
            // the quoter list order and keys for unknown quoters are never used.
            foreach (var quoter in comparison.QuoterList.Quoters)
            {
                // A null dictionary updates nothing and yields an empty array.
                if (valueByQuoterId != null && valueByQuoterId.TryGetValue(quoter.Id, out var value))
                {
                    update(quoter, value);
                    updatedQuoterIds.Add(quoter.Id);
                }
            }

            return updatedQuoterIds.ToArray();
        }

        public void Handle(QuotationComparisonResourcesUpdatedMessage message)
        {
            if (!TryGetComparison(message.QuotationComparisonId, out var comparison))
                return;

            // Removals run first, then updates, then additions. So an id that is both removed and
            // added ends up present again with the added values.
            var resources = comparison.ComparisonResources;
            if (message.RemovedQuotationResourceIds != null)
                resources.RemoveAll(r => message.RemovedQuotationResourceIds.Contains(r.Id));

            foreach (var updated in message.UpdatedQuotationResources ?? new Dictionary<Guid, QuotationComparisonResourceDto>())
            {
                // Updates for resources that are not held are ignored.
                resources.FirstOrDefault(r => r.Id == updated.Key)?.UpdateFromDto(updated.Value);
            }

            foreach (var added in message.AddedQuotationResources ?? new Dictionary<Guid, QuotationComparisonResourceDto>())
            {
                // An added resource that is already present by id is left as it is, not updated.
                if (resources.All(r => r.Id != added.Key))
                    resources.Add(new QuotationComparisonResourceDataModel(added.Value.Id, added.Value.ResourceId, added.Value.QuotedQuantity, added.Value.LineNumber));
            }

            // Published even when the message changed nothing in the collection.
            _clientEventBroker.PublishClientMessage(new QuotationResourceCollectionUpdatedClientMessage(comparison.Id));
        }
    }
}
