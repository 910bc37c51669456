/*
 * Holds the project's subcontractor comparisons in one dictionary guarded by _comparisonsLock.
 * Load empties it, fetches every comparison from the query service, converts each with
 * SubcontractorComparisonDataModel.From and stores them. Each server message handler then finds
 * its comparison through TryGetComparison, changes that model and publishes a matching client
 * message. A change message for a comparison or subcontractor not held is dropped without
 * publishing anything. The searches by schedule item, subcontractor or subcontractor item walk the
 * snapshot array from GetAllComparisons and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    /// <summary>
    /// Keeps the project's subcontractor comparisons keyed by id, loaded from the subcontractor
    /// comparison query service and kept current from the server's comparison messages; each
    /// applied message is republished as a client message so screens refresh.
    /// </summary>
    public class SubcontractorComparisonProvider : ISubcontractorComparisonProvider,
        IHandle<SubcontractorComparisonAddedMessage>,
        IHandle<SubcontractorComparisonsReinsertedMessage>,
        IHandle<SubcontractorComparisonsRemovedMessage>,
        IHandle<SubcontractorComparisonNameChangedMessage>,
        IHandle<SubcontractorComparisonDescriptionChangedMessage>,
        IHandle<SubcontractorComparisonIsConfirmedChangedMessage>,
        IHandle<SubcontractorComparisonSelectedSubcontractorIdChangedMessage>,
        IHandle<SubcontractorComparisonResultsCalculatedMessage>,
        IHandle<SubcontractorComparisonItemsChangedMessage>,
        IHandle<SubcontractorComparisonItemResourceChangedMessage>,
        IHandle<SubcontractorAddedMessage>,
        IHandle<SubcontractorsRemovedMessage>,
        IHandle<SubcontractorNameChangedMessage>,
        IHandle<SubcontractorNotesChangedMessage>,
        IHandle<SubcontractorIsExcludedChangedMessage>,
        IHandle<SubcontractorItemsChangedMessage>
    {
        private readonly ISubcontractorComparisonQueryService _subcontractorComparisonQueryService;
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// The lock covers this dictionary only. Handlers look a comparison up under it, then
        /// change the returned model after the lock is released.
        /// </summary>
        private readonly Dictionary<Guid, SubcontractorComparisonDataModel> _comparisons = new Dictionary<Guid, SubcontractorComparisonDataModel>();
        private readonly object _comparisonsLock = new object();
        private bool _isLoaded;

        public SubcontractorComparisonProvider(ISubcontractorComparisonQueryService subcontractorComparisonQueryService,
            IClientEventBroker clientEventBroker)
        {
            _subcontractorComparisonQueryService = subcontractorComparisonQueryService;
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Every assignment publishes a status message, even when the value does not change.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            private set
            {
                // Only Loaded or Initial is reported here; Load publishes the Loading status
                // itself.
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(new SubcontractorComparisonProviderLoadingStatusChangedClientMessage(
                    _isLoaded ? ProviderLoadedStatus.Loaded : ProviderLoadedStatus.Initial));
            }
        }

        public void Clear()
        {
            lock (_comparisonsLock)
            {
                _comparisons.Clear();
            }

            // Published after the lock is released, so every Clear announces Initial.
            IsLoaded = false;
        }

        /// <summary>
        /// A cancelled load leaves the provider empty and not loaded.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            // Clear has already published Initial. A cancel requested by now returns before the
            // Loading status is sent, so the last status seen stays Initial.
            Clear();
            if (cancelToken.IsCancellationRequested)
                return;

            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loading));

            // The service call and conversion run outside the lock. ToArray forces every
            // conversion to finish before the cancellation check below.
            var comparisons = _subcontractorComparisonQueryService
                .GetSubcontractorComparisons(new GetSubcontractorComparisonsRequest())
                .SubcontractorComparisons
                .Select(SubcontractorComparisonDataModel.From)
                .ToArray();

            if (cancelToken.IsCancellationRequested)
            {
                // IsLoaded is already false from Clear; assigning it again publishes Initial a
                // second time, after the Loading status.
                IsLoaded = false;
                return;
            }

            lock (_comparisonsLock)
            {
                foreach (var comparison in comparisons)
                {
                    // The indexer is used, so a repeated comparison id keeps the last model.
                    _comparisons[comparison.Id] = comparison;
                }
            }

            IsLoaded = true;
        }

        public bool TryGetComparison(Guid id, out SubcontractorComparisonDataModel comparison)
        {
            lock (_comparisonsLock)
            {
                return _comparisons.TryGetValue(id, out comparison);
            }
        }

        public bool TryGetComparisonByScheduleItemId(Guid costScheduleItemId, out SubcontractorComparisonDataModel comparison)
        {
            // Returns the first comparison, in dictionary enumeration order, that has an item for
            // the schedule item. If several do, that order decides which one is returned.
            comparison = GetAllComparisons()
                .FirstOrDefault(c => c.GetSubcontractorComparisonItemByScheduleId(costScheduleItemId) != null);
            return comparison != null;
        }

        public bool TryGetComparisonItemByScheduleItemId(Guid costScheduleItemId, out SubcontractorComparisonItemDataModel comparisonItem)
        {
            // Same search as the method above, but yields the matching item itself so the caller
            // needs no second lookup.
            comparisonItem = GetAllComparisons()
                .Select(c => c.GetSubcontractorComparisonItemByScheduleId(costScheduleItemId))
                .FirstOrDefault(i => i != null);
            return comparisonItem != null;
        }

        public bool TryGetSubcontractorItemById(Guid id, out SubcontractorComparisonDataModel comparison, out SubcontractorDataModel subcontractor,
            out SubcontractorItemDataModel subcontractorItem)
        {
            // Scans each subcontractor's items in each comparison and stops at the first item with
            // the id. All three outputs are null when it is not found.
            foreach (var candidateComparison in GetAllComparisons())
            {
                foreach (var candidateSubcontractor in candidateComparison.Subcontractors)
                {
                    var item = candidateSubcontractor.Items.FirstOrDefault(i => i.Id == id);
                    if (item == null)
                        continue;

                    comparison = candidateComparison;
                    subcontractor = candidateSubcontractor;
                    subcontractorItem = item;
                    return true;
                }
            }

            comparison = null;
            subcontractor = null;
            subcontractorItem = null;
            return false;
        }

        public bool TryGetSubcontractorById(Guid subcontractorId, out SubcontractorComparisonDataModel comparison,
            out SubcontractorDataModel subcontractor)
        {
            foreach (var candidateComparison in GetAllComparisons())
            {
                // GetSubcontractor yields null when the comparison has no such subcontractor,
                // which moves the search on to the next comparison.
                subcontractor = candidateComparison.GetSubcontractor(subcontractorId);
                if (subcontractor != null)
                {
                    comparison = candidateComparison;
                    return true;
                }
            }

            comparison = null;
            subcontractor = null;
            return false;
        }

        /// <summary>
        /// Names are compared ignoring case and surrounding spaces; a blank name is never available.
        /// </summary>
        public bool IsNameAvailable(Guid comparisonId, string newName)
        {
            if (string.IsNullOrWhiteSpace(newName))
                return false;

            // The comparison being renamed is excluded, so it may keep its own name or change only
            // its case.
            return !GetAllComparisons().Any(c => c.Id != comparisonId && SameName(c.Name, newName));
        }

        public IReadOnlyCollection<SubcontractorComparisonDataModel> GetAllComparisons()
        {
            lock (_comparisonsLock)
            {
                // A snapshot array: later additions or removals do not change a collection already
                // returned.
                return _comparisons.Values.ToArray();
            }
        }

        /// <summary>
        /// Unknown ids are skipped, so the result can be shorter than the input.
        /// </summary>
        public IReadOnlyCollection<SubcontractorComparisonDataModel> GetComparisonsById(Guid[] ids)
        {
            lock (_comparisonsLock)
            {
                return ids.Where(_comparisons.ContainsKey).Select(id => _comparisons[id]).ToArray();
            }
        }

        /// <summary>
        /// Only subcontractors of the same comparison are compared, and the subcontractor itself is
        /// excluded.
        /// </summary>
        public bool IsSubcontractorNameAvailable(Guid subcontractorId, Guid comparisonId, string newName)
        {
            if (string.IsNullOrWhiteSpace(newName))
                return false;

            // An unknown comparison has no names to clash with, so the name counts as available.
            if (!TryGetComparison(comparisonId, out var comparison))
                return true;

            return !comparison.Subcontractors.Any(s => s.Id != subcontractorId && SameName(s.Name, newName));
        }

        private static bool SameName(string name, string otherName)
        {
            // Both sides are trimmed and compared ordinally ignoring case: " North " and "north"
            // are the same name, and two null names count as equal.
            return string.Equals(name?.Trim(), otherName?.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private void AddComparisons(IEnumerable<SubcontractorComparisonDto> dtos)
        {
            lock (_comparisonsLock)
            {
                foreach (var dto in dtos)
                {
                    // A held id is overwritten by a fresh model built from the dto.
                    _comparisons[dto.Id] = SubcontractorComparisonDataModel.From(dto);
                }
            }
        }

        public void Handle(SubcontractorComparisonAddedMessage message)
        {
            // Added without checking whether the id is already held; an existing entry is
            // replaced, and the added client message is published either way.
            AddComparisons(new[] { message.Dto });
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsAddedClientMessage(message.Dto.Id));
        }

        public void Handle(SubcontractorComparisonsReinsertedMessage message)
        {
            // A null or empty list publishes nothing.
            if (message.Comparisons == null || message.Comparisons.Length == 0)
                return;

            AddComparisons(message.Comparisons);
            // One reinserted message carries all ids, then one added message follows per
            // comparison, in the message's order.
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsReinsertedClientMessage(message.Comparisons.Select(c => c.Id).ToArray()));
            foreach (var comparison in message.Comparisons)
            {
                _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsAddedClientMessage(comparison.Id));
            }
        }

        /// <summary>
        /// Only ids that were held are announced; nothing is published when none were.
        /// </summary>
        public void Handle(SubcontractorComparisonsRemovedMessage message)
        {
            var removedIds = new HashSet<Guid>();
            lock (_comparisonsLock)
            {
                foreach (var id in message.RemovedSubcontractorComparisonIds ?? Array.Empty<Guid>())
                {
                    // Remove returns false for ids not held, which keeps them out of the announced
                    // set.
                    if (_comparisons.Remove(id))
                        removedIds.Add(id);
                }
            }

            if (removedIds.Count > 0)
                _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsDeletedClientMessage(removedIds));
        }

        public void Handle(SubcontractorComparisonNameChangedMessage message)
        {
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison))
                return;

            // The name is applied exactly as received, untrimmed, and announced as a Name field
            // change.
            comparison.Name = message.Name;
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonFieldChangedClientMessage(comparison.Id, SubcontractorComparisonFields.Name));
        }

        public void Handle(SubcontractorComparisonDescriptionChangedMessage message)
        {
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison))
                return;

            comparison.Description = message.Description;
            // Announced as a Description field change, so listeners can refresh just that field.
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonFieldChangedClientMessage(comparison.Id, SubcontractorComparisonFields.Description));
        }

        public void Handle(SubcontractorComparisonIsConfirmedChangedMessage message)
        {
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison))
                return;

            // Announced as a general comparison change rather than a field change.
            comparison.UpdateComparisonIsConfirmed(message.IsConfirmed);
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonChangedClientMessage(comparison.Id));
        }

        public void Handle(SubcontractorComparisonSelectedSubcontractorIdChangedMessage message)
        {
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison))
                return;

            // Read before the update, so the client message carries both the old and the new
            // selection.
            var previousSelectedSubcontractorId = comparison.SelectedSubcontractorId;
            comparison.UpdateSelectedSubcontractor(message.SelectedSubcontractorId);
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsSelectedSubcontractorChangedClientMessage(comparison.Id,
                previousSelectedSubcontractorId, message.SelectedSubcontractorId));
        }

        /// <summary>
        /// Results for comparisons not held are skipped; the ids of those applied are announced.
        /// </summary>
        public void Handle(SubcontractorComparisonResultsCalculatedMessage message)
        {
            var updatedIds = new List<Guid>();
            foreach (var calculated in message.SubcontractorComparisonsCalculated ?? Array.Empty<SubcontractorComparisonCalculatedDto>())
            {
                // Results for comparisons not held are skipped, so the announced list can be
                // shorter than the message's.
                if (!TryGetComparison(calculated.Id, out var comparison))
                    continue;

                comparison.UpdateResults(calculated);
                updatedIds.Add(comparison.Id);
            }

            // Nothing is published when no result was applied.
            if (updatedIds.Count > 0)
                _clientEventBroker.PublishClientMessage(new SubcontractorComparisonResultsCalculatedClientMessage(updatedIds));
        }

        public void Handle(SubcontractorComparisonItemsChangedMessage message)
        {
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison))
                return;

            // The comparison's items are updated from the message and announced as an items
            // update.
            comparison.UpdateComparisonItems(message.Items);
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonItemsUpdatedClientMessage(comparison.Id));
        }

        public void Handle(SubcontractorComparisonItemResourceChangedMessage message)
        {
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison))
                return;

            // The item must belong to this comparison; an unknown item id drops the message.
            var item = comparison.Items.FirstOrDefault(i => i.Id == message.SubcontractorComparisonItemId);
            if (item == null)
                return;

            item.UpdateResourceId(message.ResourceId);
            // A resource change is announced the same way as a change of the whole item list.
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonItemsUpdatedClientMessage(comparison.Id));
        }

        public void Handle(SubcontractorAddedMessage message)
        {
            // A subcontractor id already in the comparison is ignored, so a repeated added message
            // neither duplicates it nor publishes again.
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison) || comparison.GetSubcontractor(message.Dto.Id) != null)
                return;

            comparison.AddSubcontractor(message.Dto);
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsSubcontractorAddedClientMessage(comparison.Id, message.Dto.Id));
        }

        public void Handle(SubcontractorsRemovedMessage message)
        {
            if (!TryGetComparison(message.SubcontractorComparisonId, out var comparison))
                return;

            // RemoveSubcontractors returns the ids actually removed; the client message is sent
            // only when there is at least one.
            var removedIds = comparison.RemoveSubcontractors(message.RemovedSubcontractorIds ?? Array.Empty<Guid>());
            if (removedIds.Count > 0)
                _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsSubcontractorsDeletedClientMessage(comparison.Id, removedIds));
        }

        public void Handle(SubcontractorNameChangedMessage message)
        {
            if (!TryGetSubcontractor(message.SubcontractorComparisonId, message.SubcontractorId, out var subcontractor))
                return;

            // The new name is applied and announced as a Name field change for this subcontractor.
            subcontractor.UpdateName(message.Name);
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsSubcontractorFieldChangedClientMessage(message.SubcontractorComparisonId,
                message.SubcontractorId, SubcontractorFields.Name));
        }

        public void Handle(SubcontractorNotesChangedMessage message)
        {
            if (!TryGetSubcontractor(message.SubcontractorComparisonId, message.SubcontractorId, out var subcontractor))
                return;

            // Notes changes go out as a Notes field change for this subcontractor.
            subcontractor.UpdateNotes(message.Notes);
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonsSubcontractorFieldChangedClientMessage(message.SubcontractorComparisonId,
                message.SubcontractorId, SubcontractorFields.Notes));
        }

        public void Handle(SubcontractorIsExcludedChangedMessage message)
        {
            if (!TryGetSubcontractor(message.SubcontractorComparisonId, message.SubcontractorId, out var subcontractor))
                return;

            subcontractor.UpdateIsExcluded(message.IsExcluded);
            // The new flag travels in the client message itself, so listeners need not read the
            // model.
            _clientEventBroker.PublishClientMessage(new SubcontractorIsExcludedChangedClientMessage(message.SubcontractorComparisonId,
                message.SubcontractorId, message.IsExcluded));
        }

        public void Handle(SubcontractorItemsChangedMessage message)
        {
            if (!TryGetSubcontractor(message.SubcontractorComparisonId, message.SubcontractorId, out var subcontractor))
                return;

            subcontractor.UpdateSubcontractorItems(message.Items);
            // Subcontractor item changes are announced as a change of the whole comparison.
            _clientEventBroker.PublishClientMessage(new SubcontractorComparisonChangedClientMessage(message.SubcontractorComparisonId));
        }

        private bool TryGetSubcontractor(Guid comparisonId, Guid subcontractorId, out SubcontractorDataModel subcontractor)
        {
            // Null when either the comparison or the subcontractor inside it is not held; the
            // handlers above drop the message in both cases.
            subcontractor = TryGetComparison(comparisonId, out var comparison) ? comparison.GetSubcontractor(subcontractorId) : null;
            return subcontractor != null;
        }
    }
}
