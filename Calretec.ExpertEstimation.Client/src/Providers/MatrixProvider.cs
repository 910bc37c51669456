/*
 * Keeps a concurrent dictionary of matrix models by id. Each model has lists of items, defines,
 * attributes and cost estimate templates that the server's change messages edit in place. Load
 * clears the cache, publishes Loading, fetches the matrices with items and then the calculated
 * results, copies each item's results on by id, and stores the matrices. A cancel between those
 * steps stops it with the cache empty. Item adds, item removes and the item-list copies used for
 * reading all share one lock. Lookups match matrices and items by id or by exact name, and
 * handlers skip anything not held.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Client copy of the project's matrices with their items, keyed by matrix id. Load fills it
    /// from the matrices query service (matrices with items, then their calculated results); server
    /// change messages keep it current, and each applied change is republished as a client message
    /// so screens need not subscribe to server messages.
    /// </summary>
    public class MatrixProvider : IMatrixProvider,
                                  IModelDataProvider,
                                  IHandle<MatricesAddedMessage>,
                                  IHandle<MatricesDeletedMessage>,
                                  IHandle<MatrixNameChangedMessage>,
                                  IHandle<MatrixDescriptionChangedMessage>,
                                  IHandle<MatrixUnitChangedMessage>,
                                  IHandle<MatrixDefaultQuantityChangedMessage>,
                                  IHandle<MatrixItemsAddedMessage>,
                                  IHandle<MatrixItemsRemovedMessage>,
                                  IHandle<MatrixItemNameChangedMessage>,
                                  IHandle<MatrixItemHorizontalChangedMessage>,
                                  IHandle<MatrixItemVerticalChangedMessage>,
                                  IHandle<MatrixItemCostEstimateTemplateChangedMessage>,
                                  IHandle<MatrixItemAttributeValueChangedMessage>,
                                  IHandle<MatrixResultsCalculatedMessage>,
                                  IHandle<MatrixItemSellRateCalculatedMessage>,
                                  IHandle<MatrixItemSellRateChangedMessage>,
                                  IHandle<MatrixItemUseInProjectCalculatedMessage>,
                                  IHandle<MatrixDefinesAddedMessage>,
                                  IHandle<MatrixDefinesUpdatedMessage>,
                                  IHandle<MatrixDefineValueChangedMessage>,
                                  IHandle<MatrixDefineDescriptionChangedMessage>,
                                  IHandle<MatrixDefinesRemovedMessage>,
                                  IHandle<MatrixAttributesAddedMessage>,
                                  IHandle<MatrixAttributesRemovedMessage>,
                                  IHandle<MatrixCostEstimateTemplateAddedMessage>,
                                  IHandle<MatrixCostEstimateTemplateRemovedMessage>,
                                  IHandle<MatrixCostEstimateTemplateNameChangedMessage>,
                                  IHandle<MatrixCostEstimateTemplateQuantityChangedMessage>,
                                  IHandle<MatrixCostEstimateTemplateChangedMessage>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IMatricesQueryService _matricesQueryService;
        // A concurrent dictionary, so adding, removing and looking up matrices needs no lock of
        // its own; the models inside are not guarded by it.
        private readonly ConcurrentDictionary<Guid, MatrixDataModel> _matrices = new ConcurrentDictionary<Guid, MatrixDataModel>();
        /// <summary>
        /// Guards changes to the item lists of the cached matrices, which are plain lists.
        /// </summary>
        private readonly object _itemsLock = new object();
        // Backing field of IsLoaded; written only through the property so each change is
        // published.
        private bool _isLoaded;

        public MatrixProvider(IClientEventBroker clientEventBroker, IMatricesQueryService matricesQueryService)
        {
            _clientEventBroker = clientEventBroker;
            _matricesQueryService = matricesQueryService;
        }

        /// <summary>
        /// Every assignment publishes a status: Loaded for true, Initial for false.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            private set
            {
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(new MatrixProviderLoadingStatusChangedClientMessage(
                    _isLoaded ? ProviderLoadedStatus.Loaded : ProviderLoadedStatus.Initial));
            }
        }

        public void Clear()
        {
            _matrices.Clear();
            // Setting IsLoaded here publishes Initial.
            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            // Clear publishes Initial before Loading, so a load reports Initial, Loading, and then
            // Loaded, or Initial again if cancelled.
            Clear();
            _clientEventBroker.PublishClientMessage(new MatrixProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loading));

            // Cancellation is checked before each server call; a cancelled load reports Initial
            // and leaves the cache empty.
            if (cancelToken.IsCancellationRequested)
            {
                // Setting IsLoaded to false publishes Initial, which ends the Loading status.
                IsLoaded = false;
                return;
            }

            // Models are built into a local array and not the cache, so readers see nothing until
            // each matrix has its results.
            var matrices = _matricesQueryService.GetAllMatricesWithItems(new GetAllMatricesWithItemsRequest()).Items
                           .Select(dto => new MatrixDataModel(dto))
                           .ToArray();

            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            // Item results (rate, resource usage, output attributes, line summaries) are not part
            // of the matrix DTOs; they come from the results query, keyed by matrix name.
            var results = _matricesQueryService.GetAllMatricesResults(new GetAllMatricesResultsRequest()).Results;
            foreach (var matrix in matrices)
            {
                // When the results set is missing, or has no entry for this matrix name, the items
                // keep the values from their DTOs. Results whose item id is not in the matrix are
                // ignored.
                if (results?.ResultsByMatrixName != null
                    && results.ResultsByMatrixName.TryGetValue(matrix.MatrixName, out var matrixResults))
                {
                    foreach (var itemResult in matrixResults.Results)
                    {
                        var item = matrix.MatrixItems.FirstOrDefault(i => i.Id == itemResult.Id);
                        if (item != null)
                        {
                            ApplyResult(item, itemResult);
                        }
                    }
                }

                // A matrix enters the cache only after its results are applied. Indexer assignment
                // replaces any entry a message added under the same id during the load.
                _matrices[matrix.Id] = matrix;
            }

            // Publishes Loaded, then the matrix count.
            IsLoaded = true;
            PublishCountChanged();
        }

        public bool TryGetMatrix(Guid matrixId, out MatrixDataModel matrixDataModel)
        {
            return _matrices.TryGetValue(matrixId, out matrixDataModel);
        }

        /// <summary>
        /// Matrix names are compared ordinally, as MatrixItemIdentifier compares them.
        /// </summary>
        public bool TryGetMatrix(MatrixItemIdentifier identifier, out MatrixDataModel matrixDataModel)
        {
            // A linear scan over a snapshot of the values. If two matrices share a name, whichever
            // comes first in that snapshot is returned.
            matrixDataModel = identifier == null
                ? null
                : _matrices.Values.FirstOrDefault(m => string.Equals(m.MatrixName, identifier.MatrixName, StringComparison.Ordinal));
            return matrixDataModel != null;
        }

        public bool TryGetMatrixItem(MatrixItemIdentifier identifier, out MatrixItemDataModel matrixDataModel)
        {
            matrixDataModel = null;
            if (!TryGetMatrix(identifier, out var matrix))
            {
                return false;
            }

            // Items are read through ItemsOf, so the scan runs on a copy taken under _itemsLock.
            matrixDataModel = ItemsOf(matrix)
                                    .FirstOrDefault(i => string.Equals(i.MatrixItemName, identifier.MatrixItemName, StringComparison.Ordinal));
            return matrixDataModel != null;
        }

        /// <summary>
        /// A snapshot array; matrices added or removed later are not reflected in it.
        /// </summary>
        public IEnumerable<MatrixDataModel> GetAllMatrices()
        {
            return _matrices.Values.ToArray();
        }

        /// <summary>
        /// Asks the server for the take-off reference names used by every item of the given
        /// matrices.
        /// </summary>
        public string[] GetTakeOffReferenceNames(IEnumerable<MatrixViewModel> matrices)
        {
            // One identifier per item of each view model's matrix, built from the matrix's current
            // name and the item's name.
            var identifiers = matrices
                .SelectMany(m => ItemsOf(m.Model), (m, item) => new MatrixItemIdentifier(m.Model.MatrixName, item.MatrixItemName));
            return GetTakeOffReferenceNames(identifiers);
        }

        public string[] GetTakeOffReferenceNames(IEnumerable<MatrixItemIdentifier> matrixItemIdentifiers)
        {
            // Distinct relies on MatrixItemIdentifier's equality; an empty list skips the server
            // call.
            var identifiers = matrixItemIdentifiers.Distinct().ToList();
            if (identifiers.Count == 0)
            {
                return Array.Empty<string>();
            }

            var response = _matricesQueryService.GetTakeOffReferenceNames(new GetTakeOffReferenceNamesRequest { MatrixItemIdentifiers = identifiers });
            // A null name list from the server becomes an empty array.
            return response.TakeOffReferenceNames?.ToArray() ?? Array.Empty<string>();
        }

        public MatrixCostEstimateTemplateUsagesDto GetMatrixCostEstimateTemplateUsages(Guid templateMatrixId, Guid templateId)
        {
            return _matricesQueryService.GetMatrixCostEstimateTemplateUsages(new GetMatrixCostEstimateTemplateUsagesRequest
            {
                MatrixId = templateMatrixId,
                MatrixItemId = templateId
            }).MatrixCostEstimateTemplateUsages;
        }

        /// <summary>
        /// Results of every cached matrix, keyed by matrix name, built from the item values held
        /// now.
        /// </summary>
        public Dictionary<string, IMatrixCalculationResult> GetMatrixResults()
        {
            // GroupBy keeps one matrix per name, the first in the snapshot, so ToDictionary never
            // meets a repeated key.
            return GetAllMatrices()
                .GroupBy(m => m.MatrixName)
                .ToDictionary(g => g.Key, g => (IMatrixCalculationResult)new MatrixCalculationResultDataModel(g.First()));
        }

        #region Messages

        [HandleInBackground]
        public void Handle(MatricesAddedMessage message)
        {
            // A null list is ignored, and no count is published.
            if (message.AddedMatrices == null)
            {
                return;
            }

            foreach (var matrixDto in message.AddedMatrices.Values)
            {
                // TryAdd keeps a matrix already held under the same id, so a repeated notice does
                // not replace it, for example a matrix that Load filled with results.
                _matrices.TryAdd(matrixDto.Id, new MatrixDataModel(matrixDto));
            }

            PublishCountChanged();
        }

        [HandleInBackground]
        public void Handle(MatricesDeletedMessage message)
        {
            var removedItemIds = new Dictionary<Guid, List<Guid>>();
            foreach (var matrixId in message.MatrixIds)
            {
                if (_matrices.TryRemove(matrixId, out var removed))
                {
                    // The ids of each removed matrix's items are collected so listeners can drop
                    // them; ids of matrices not held are skipped.
                    removedItemIds[matrixId] = removed.MatrixItems.Select(i => i.Id).ToList();
                }
            }

            if (removedItemIds.Count > 0)
            {
                // The item-list message goes out only when a matrix was removed; the count is
                // published either way.
                _clientEventBroker.PublishClientMessage(new MatrixItemsListChangedClientMessage(removedMatrixItemIdsByMatrixId: removedItemIds));
            }
            PublishCountChanged();
        }

        public void Handle(MatrixNameChangedMessage message)
        {
            // Scalar matrix handlers share one pattern. An unknown matrix id is ignored with
            // nothing published; otherwise the model is changed in place and a client message
            // names the matrix.
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            matrix.MatrixName = message.Name;
            _clientEventBroker.PublishClientMessage(new MatrixNameUpdatedClientMessage(matrix.Id));
        }

        public void Handle(MatrixDescriptionChangedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            matrix.Description = message.Description;
            _clientEventBroker.PublishClientMessage(new MatrixDescriptionUpdatedClientMessage(matrix.Id));
        }

        public void Handle(MatrixUnitChangedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            matrix.Unit = message.Unit;
            _clientEventBroker.PublishClientMessage(new MatrixUnitUpdatedClientMessage(matrix.Id));
        }

        public void Handle(MatrixDefaultQuantityChangedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            matrix.DefaultQuantity = message.DefaultQuantity;
            _clientEventBroker.PublishClientMessage(new MatrixDefaultQuantityUpdatedClientMessage(matrix.Id));
        }

        [HandleInBackground]
        public void Handle(MatrixItemsAddedMessage message)
        {
            var addedIds = new Dictionary<Guid, List<Guid>>();
            // The lock covers both reading the held ids and adding, so two add notices for one
            // matrix handled at once cannot add the same item twice.
            lock (_itemsLock)
            {
                foreach (var pair in message.ItemsByMatrixId)
                {
                    if (!_matrices.TryGetValue(pair.Key, out var matrix)) { continue; }

                    // Items the matrix already holds (a repeated notice) are not added twice.
                    var existingIds = new HashSet<Guid>(matrix.MatrixItems.Select(i => i.Id));
                    var newItems = pair.Value.Where(dto => !existingIds.Contains(dto.Id))
                                       .Select(dto => new MatrixItemDataModel(dto))
                                       .ToArray();
                    matrix.AddItems(newItems);
                    // A held matrix whose items were all present already still gets an entry, with
                    // an empty list.
                    addedIds[matrix.Id] = newItems.Select(i => i.Id).ToList();
                }
            }

            // Nothing is published when none of the listed matrices is held.
            if (addedIds.Count == 0) { return; }
            _clientEventBroker.PublishClientMessage(new MatrixItemsListChangedClientMessage(addedMatrixItemIdsByMatrixId: addedIds));
        }

        [HandleInBackground]
        public void Handle(MatrixItemsRemovedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            MatrixItemDataModel[] removed;
            lock (_itemsLock)
            {
                // Items are matched by id, and ids not held are ignored. If none match, nothing is
                // published.
                removed = matrix.MatrixItems.Where(i => message.RemovedIds.Contains(i.Id)).ToArray();
                matrix.RemoveItems(removed);
            }

            if (removed.Length == 0) { return; }
            _clientEventBroker.PublishClientMessage(new MatrixItemsListChangedClientMessage(
                removedMatrixItemIdsByMatrixId: new Dictionary<Guid, List<Guid>> { { matrix.Id, removed.Select(i => i.Id).ToList() } }));
        }

        public void Handle(MatrixItemNameChangedMessage message)
        {
            // Item property handlers find the item by matrix id and item id in a copy of the list.
            // An unknown matrix or item means no change and no message.
            if (!TryGetItem(message.MatrixId, message.MatrixItemId, out var item)) { return; }

            item.MatrixItemName = message.MatrixItemName;
            _clientEventBroker.PublishClientMessage(new MatrixItemNameUpdatedClientMessage(message.MatrixId, item.Id));
        }

        public void Handle(MatrixItemHorizontalChangedMessage message)
        {
            if (!TryGetItem(message.MatrixId, message.MatrixItemId, out var item)) { return; }

            item.Horizontal = message.Horizontal;
            _clientEventBroker.PublishClientMessage(new MatrixItemHorizontalUpdatedClientMessage(message.MatrixId, item.Id));
        }

        public void Handle(MatrixItemVerticalChangedMessage message)
        {
            if (!TryGetItem(message.MatrixId, message.MatrixItemId, out var item)) { return; }

            item.Vertical = message.Vertical;
            _clientEventBroker.PublishClientMessage(new MatrixItemVerticalUpdatedClientMessage(message.MatrixId, item.Id));
        }

        public void Handle(MatrixItemCostEstimateTemplateChangedMessage message)
        {
            if (!TryGetItem(message.MatrixId, message.MatrixItemId, out var item)) { return; }

            item.MatrixCostEstimateTemplateId = message.CostEstimateTemplateId;
            _clientEventBroker.PublishClientMessage(new MatrixItemCostEstimateTemplateUpdatedClientMessage(message.MatrixId, item.Id));
        }

        public void Handle(MatrixItemAttributeValueChangedMessage message)
        {
            if (!TryGetItem(message.MatrixId, message.MatrixItemId, out var item)) { return; }

            // An attribute the item does not hold yet is created with the new value instead of
            // being dropped.
            if (item.ItemAttributes.TryGetValue(message.MatrixAttributeId, out var attribute))
            {
                attribute.Value = message.Value;
            }
            else
            {
                item.ItemAttributes[message.MatrixAttributeId] = new MatrixItemAttributeDataModel(message.MatrixAttributeId) { Value = message.Value };
            }

            _clientEventBroker.PublishClientMessage(new MatrixItemAttributeValueChangedClientMessage(
                message.MatrixId, item.Id, message.MatrixAttributeId, message.Value));
        }

        /// <summary>
        /// Only changed results are sent, keyed by matrix name and then by item name; they are
        /// merged into the cached items.
        /// </summary>
        [HandleInBackground]
        public void Handle(MatrixResultsCalculatedMessage message)
        {
            var updatedIds = new Dictionary<Guid, List<Guid>>();
            foreach (var matrixChanges in message.Changes)
            {
                // Matrices are matched by name with ==, which compares ordinally. A name not held,
                // or an entry without item results, is skipped.
                var matrix = _matrices.Values.FirstOrDefault(m => m.MatrixName == matrixChanges.Key);
                if (matrix == null || matrixChanges.Value?.MatrixItemCalculationResults == null) { continue; }

                // Built from a copy of the items. For a repeated name the first item is used, and
                // a null name is stored under the empty string so no key is null.
                var itemsByName = ItemsOf(matrix)
                                        .GroupBy(i => i.MatrixItemName)
                                        .ToDictionary(g => g.Key ?? string.Empty, g => g.First());
                foreach (var itemResult in matrixChanges.Value.MatrixItemCalculationResults)
                {
                    // Result keys get the same null-to-empty mapping, so a null key reaches the
                    // item whose name is null.
                    if (!itemsByName.TryGetValue(itemResult.Key ?? string.Empty, out var item)) { continue; }

                    ApplyResult(item, itemResult.Value);
                    if (!updatedIds.TryGetValue(matrix.Id, out var ids))
                    {
                        updatedIds[matrix.Id] = ids = new List<Guid>();
                    }
                    ids.Add(item.Id);
                }
            }

            // Published even when no item was updated, with an empty dictionary.
            _clientEventBroker.PublishClientMessage(new MatrixResultsCalculatedClientMessage(updatedIds));
        }

        public void Handle(MatrixItemSellRateCalculatedMessage message)
        {
            var updatedIds = new Dictionary<Guid, List<Guid>>();
            // Sell rates from every group are flattened, and each is found by matrix id and then
            // by item name.
            foreach (var sellRate in message.MatrixSellRates.Values.SelectMany(v => v.MatrixItemSellRates))
            {
                if (!_matrices.TryGetValue(sellRate.MatrixId, out var matrix)) { continue; }

                var item = ItemsOf(matrix).FirstOrDefault(i => i.MatrixItemName == sellRate.MatrixItemName);
                if (item == null) { continue; }

                item.SellRate = sellRate.SellRate;
                AddId(updatedIds, matrix.Id, item.Id);
            }

            // Published even when nothing matched.
            _clientEventBroker.PublishClientMessage(new MatrixItemsSellRateUpdatedClientMessage(updatedIds));
        }

        public void Handle(MatrixItemSellRateChangedMessage message)
        {
            // Only the item id is known, so every held matrix is searched. The first match is
            // changed and published, then the method returns, so at most one item changes.
            foreach (var matrix in _matrices.Values)
            {
                var item = ItemsOf(matrix).FirstOrDefault(i => i.Id == message.MatrixItemId);
                if (item == null) { continue; }

                item.SellRate = message.SellRate;
                _clientEventBroker.PublishClientMessage(new MatrixItemsSellRateUpdatedClientMessage(
                    new Dictionary<Guid, List<Guid>> { { matrix.Id, new List<Guid> { item.Id } } }));
                return;
            }
        }

        public void Handle(MatrixItemUseInProjectCalculatedMessage message)
        {
            var updatedIds = new Dictionary<Guid, List<Guid>>();
            foreach (var usage in message.MatrixItemResults)
            {
                // usage.Id goes to the identifier lookup above, which matches the matrix name and
                // then the item name, both ordinally.
                if (!TryGetMatrixItem(usage.Id, out var item)) { continue; }

                item.UseInProject = usage.UseInProject;
                item.ValueInProject = usage.ValueInProject;
                // Ids are grouped by the item's own MatrixId.
                AddId(updatedIds, item.MatrixId, item.Id);
            }

            // Two messages go out, even with no matches: one with the changed ids per matrix and
            // one that carries no data.
            _clientEventBroker.PublishClientMessage(new MatrixItemsUseInProjectUpdatedClientMessage(updatedIds));
            _clientEventBroker.PublishClientMessage(new MatrixItemUseInProjectUpdatedClientMessage());
        }

        public void Handle(MatrixDefinesAddedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            matrix.AddMatrixDefines(message.NewMatrixDefines.Select(dto => new MatrixDefineDataModel(dto)).ToArray());
            _clientEventBroker.PublishClientMessage(new MatrixDefinesUpdatedClientMessage(matrix.Id));
        }

        /// <summary>
        /// Defines are matched by name; the cached define takes the new value, description and
        /// sort order in place, and a define not yet cached is added.
        /// </summary>
        public void Handle(MatrixDefinesUpdatedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            var defines = matrix.MatrixDefines;
            var added = new List<MatrixDefineDataModel>();
            foreach (var dto in message.UpdatedMatrixDefines)
            {
                // Matched with == on the name, so case matters.
                var define = defines.FirstOrDefault(d => d.Name == dto.Name);
                if (define == null)
                {
                    added.Add(new MatrixDefineDataModel(dto));
                    continue;
                }

                // The in-place values are taken from a model built from the DTO, so they get the
                // same conversion a new define gets.
                var updated = new MatrixDefineDataModel(dto);
                define.Value = updated.Value;
                define.Description = updated.Description;
                define.SortOrder = updated.SortOrder;
            }

            // New defines are added in one call after the loop, and the message is published even
            // when nothing changed.
            matrix.AddMatrixDefines(added);
            _clientEventBroker.PublishClientMessage(new MatrixDefinesUpdatedClientMessage(matrix.Id));
        }

        public void Handle(MatrixDefinesRemovedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            // Defines are removed by name.
            matrix.RemoveMatrixDefines(message.RemovedMatrixDefines.Select(d => d.Name).ToArray());
            _clientEventBroker.PublishClientMessage(new MatrixDefinesUpdatedClientMessage(matrix.Id));
        }

        public void Handle(MatrixDefineValueChangedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            // An unknown define name is ignored without publishing.
            var define = matrix.MatrixDefines.FirstOrDefault(d => d.Name == message.Name);
            if (define == null) { return; }

            define.Value = message.Value;
            _clientEventBroker.PublishClientMessage(new MatrixDefineValueUpdatedClientMessage(matrix.Id, define.Name));
        }

        public void Handle(MatrixDefineDescriptionChangedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            var define = matrix.MatrixDefines.FirstOrDefault(d => d.Name == message.Name);
            if (define == null) { return; }

            define.Description = message.Description;
            _clientEventBroker.PublishClientMessage(new MatrixDefineDescriptionUpdatedClientMessage(matrix.Id, define.Name));
        }

        public void Handle(MatrixAttributesAddedMessage message)
        {
            var matrixIds = new List<Guid>();
            // Added attributes may belong to several matrices. Grouping gives each held matrix one
            // AddAttributes call and one place in the message; matrices not held are left out.
            foreach (var group in message.Added.GroupBy(a => a.MatrixId))
            {
                if (!_matrices.TryGetValue(group.Key, out var matrix)) { continue; }

                matrix.AddAttributes(group.Select(dto => new MatrixAttributeDataModel(dto)).ToArray());
                matrixIds.Add(matrix.Id);
            }

            _clientEventBroker.PublishClientMessage(new MatrixAttributesUpdatedClientMessage(matrixIds.ToArray()));
        }

        public void Handle(MatrixAttributesRemovedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            var removedIds = message.Removed.Select(a => a.Id).ToArray();
            // Only attributes the matrix holds, matched by id, are passed on for removal.
            matrix.RemoveAttributes(matrix.MatrixAttributes.Where(a => removedIds.Contains(a.Id)).ToArray());
            _clientEventBroker.PublishClientMessage(new MatrixAttributesUpdatedClientMessage(new[] { matrix.Id }));
        }

        public void Handle(MatrixCostEstimateTemplateAddedMessage message)
        {
            var matrixIds = new List<Guid>();
            foreach (var added in message.AddedTemplates)
            {
                if (!_matrices.TryGetValue(added.MatrixId, out var matrix)) { continue; }

                matrix.AddCostEstimateTemplates(added.Templates.Select(dto => new MatrixCostEstimateTemplateDataModel(dto)).ToArray());
                matrixIds.Add(matrix.Id);
            }

            // Published with an empty array when no listed matrix is held.
            _clientEventBroker.PublishClientMessage(new MatrixCostEstimateTemplatesCountChangedClientMessage(matrixIds.ToArray()));
        }

        public void Handle(MatrixCostEstimateTemplateRemovedMessage message)
        {
            if (!_matrices.TryGetValue(message.MatrixId, out var matrix)) { return; }

            var removedIds = message.Removed.Select(t => t.Id).ToArray();
            // Only templates the matrix holds, matched by id, are passed on for removal.
            matrix.RemoveCostEstimateTemplates(matrix.MatrixCostEstimateTemplates.Where(t => removedIds.Contains(t.Id)).ToArray());
            _clientEventBroker.PublishClientMessage(new MatrixCostEstimateTemplatesCountChangedClientMessage(new[] { matrix.Id }));
        }

        public void Handle(MatrixCostEstimateTemplateNameChangedMessage message)
        {
            if (!TryGetTemplate(message.MatrixId, message.Id, out var template)) { return; }

            template.Name = message.Name;
            _clientEventBroker.PublishClientMessage(new MatrixCostEstimateTemplateNameUpdatedClientMessage(message.MatrixId, template.Id));
        }

        public void Handle(MatrixCostEstimateTemplateQuantityChangedMessage message)
        {
            if (!TryGetTemplate(message.MatrixId, message.Id, out var template)) { return; }

            template.Quantity = message.Quantity;
            _clientEventBroker.PublishClientMessage(new MatrixCostEstimateTemplateQuantityUpdatedClientMessage(message.MatrixId, template.Id));
        }

        public void Handle(MatrixCostEstimateTemplateChangedMessage message)
        {
            var updatedIds = new List<Guid>();
            // A null list counts as empty, and the message still goes out, with no ids.
            foreach (var dto in message.Updated ?? new List<MatrixCostEstimateTemplateDto>())
            {
                if (!TryGetTemplate(message.MatrixId, dto.Id, out var template)) { continue; }

                template.UpdateFrom(dto);
                updatedIds.Add(template.Id);
            }

            _clientEventBroker.PublishClientMessage(new MatrixCostEstimateTemplatesUpdatedClientMessage(message.MatrixId, updatedIds.ToArray()));
        }

        #endregion Messages

        private bool TryGetTemplate(Guid matrixId, Guid templateId, out MatrixCostEstimateTemplateDataModel template)
        {
            template = null;
            if (!_matrices.TryGetValue(matrixId, out var matrix)) { return false; }

            // ToArray takes a copy of the template list before the scan; this list is not under
            // _itemsLock.
            template = matrix.MatrixCostEstimateTemplates.ToArray().FirstOrDefault(t => t.Id == templateId);
            return template != null;
        }

        private bool TryGetItem(Guid matrixId, Guid matrixItemId, out MatrixItemDataModel item)
        {
            item = null;
            if (!_matrices.TryGetValue(matrixId, out var matrix)) { return false; }

            item = ItemsOf(matrix).FirstOrDefault(i => i.Id == matrixItemId);
            return item != null;
        }

        /// <summary>
        /// A snapshot of the matrix's items, taken under the lock that guards item adds and removes.
        /// </summary>
        private MatrixItemDataModel[] ItemsOf(MatrixDataModel matrix)
        {
            lock (_itemsLock)
            {
                // Copying under the lock lets callers iterate without holding it, while item adds
                // and removes wait for the copy to finish.
                return matrix.MatrixItems.ToArray();
            }
        }

        private static void AddId(Dictionary<Guid, List<Guid>> idsByMatrixId, Guid matrixId, Guid itemId)
        {
            if (!idsByMatrixId.TryGetValue(matrixId, out var ids))
            {
                idsByMatrixId[matrixId] = ids = new List<Guid>();
            }
            ids.Add(itemId);
        }

        /// <summary>
        /// Copies a calculated result onto the item: quantity, rate, resource usage, the values of
        /// its output attributes and its cost estimate line summaries.
        /// </summary>
        private static void ApplyResult(MatrixItemDataModel item, MatrixItemCalculationResultDto result)
        {
            // A null result leaves the item unchanged.
            if (result == null) { return; }

            item.Quantity = result.Quantity;
            item.EstimatedRate = result.CalculatedRate;
            // The quantity dictionaries are copied so the item does not share the DTO's; a missing
            // part is passed as null.
            item.ResourceUsage = new ResourceUsageDataModel(
                result.ResourceUsage?.ResourceQuantities != null ? new Dictionary<Guid, decimal>(result.ResourceUsage.ResourceQuantities) : null,
                result.ResourceUsage?.UnitQuantities != null ? new Dictionary<string, decimal>(result.ResourceUsage.UnitQuantities) : null);

            if (result.OutputAttributeValues != null)
            {
                foreach (var pair in result.OutputAttributeValues)
                {
                    // Only values for attributes the item already has are written; other keys are
                    // ignored.
                    if (item.ItemAttributes.TryGetValue(pair.Key, out var attribute))
                    {
                        attribute.Value = pair.Value;
                    }
                }
            }

            if (result.CostEstimateLineSummaries != null)
            {
                // Summaries are replaced as a whole, and only when the result carries them.
                item.ReplaceCostEstimateLineSummaries(result.CostEstimateLineSummaries.Select(s => new CostEstimateLineSummaryModel(s)).ToArray());
            }
        }

        private void PublishCountChanged()
        {
            // The count is read after the change, from the concurrent dictionary.
            _clientEventBroker.PublishClientMessage(new MatrixCountChangedClientMessage(_matrices.Count));
        }
    }
}
