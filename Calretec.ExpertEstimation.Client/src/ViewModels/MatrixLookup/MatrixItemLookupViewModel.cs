/*
 * Keeps a flat lookup list with one entry for every matrix item of every matrix the provider
 * returns, each entry paired with its matrix. The list stays in step with client event messages.
 * Item-list changes remove and add entries. Horizontal, vertical and result updates pick the
 * affected entries under a lock and then raise property-change notifications through the
 * dispatcher once the lock is released. Name changes rebuild the display identifier of the
 * affected entries. Each entry reads its id, names and rate live from the models it wraps, so only
 * the identifier is cached and needs refreshing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixLookup
{
    public class MatrixItemLookupViewModel : ViewModel, IHandle<MatrixItemsListChangedClientMessage>, IHandle<MatrixItemHorizontalUpdatedClientMessage>, IHandle<MatrixItemVerticalUpdatedClientMessage>, IHandle<MatrixResultsCalculatedClientMessage>, IHandle<MatrixNameUpdatedClientMessage>, IHandle<MatrixItemNameUpdatedClientMessage>
    {
        private readonly IMatrixProvider _matrixProvider;
        private readonly BindableCollectionEx<MatrixItemLookupItemViewModel> _items = new BindableCollectionEx<MatrixItemLookupItemViewModel>(true);
        /// <summary>
        /// Taken only inside ProcessMatrixItemUpdates; the two name handlers change entries without
        /// it.
        /// </summary>
        private readonly object _updateLock = new object();

        public MatrixItemLookupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IMatrixProvider matrixProvider)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            // The list is filled once, at construction, from the provider's current matrices;
            // after that only the message handlers change it.
            PopulateLookup();
        }

        public delegate MatrixItemLookupViewModel Factory();

        public BindableCollectionEx<MatrixItemLookupItemViewModel> Items
        {
            get { return _items; }
        }

        private void PopulateLookup()
        {
            // SelectMany flattens the matrices, so a matrix with three items contributes three
            // entries.
            var itemVms = _matrixProvider.GetAllMatrices()
                .SelectMany(matrix => matrix.MatrixItems, (matrix, matrixItem) => new MatrixItemLookupItemViewModel(matrix, matrixItem));
            _items.AddRange(itemVms);
        }

        /// <summary>
        /// Runs processFunc under the lock, then notifies each returned entry through the
        /// dispatcher outside the lock; a null result means no notifications.
        /// </summary>
        private void ProcessMatrixItemUpdates<TPropertyChangeType>(Func<TPropertyChangeType[]> processFunc)
            where TPropertyChangeType : INotifyPropertyChangedEx
        {
            TPropertyChangeType[] updatedItems;

            lock (_updateLock)
            {
                updatedItems = processFunc();
            }

            updatedItems?.ForEach(i => DispatcherHelper.NotifyOfPropertyChange(i));
        }

        #region handler

        public void Handle(MatrixItemsListChangedClientMessage message)
        {
            ProcessMatrixItemUpdates(() =>
            {
                // Removed ids from all matrices are pooled, so entries are matched by item id
                // alone, whatever matrix they belong to.
                var existingRemovedVModels = _items
                    .Where(mi => message.RemovedMatrixItemIdsByMatrixId.SelectMany(rmi => rmi.Value).Contains(mi.Id))
                    .ToArray();
                _items.RemoveRange(existingRemovedVModels);

                // Only matrices keyed in the added map are taken, and from each only the items
                // listed under that matrix's id.
                var newVModels = _matrixProvider.GetAllMatrices()
                    .Where(matrix => message.AddedMatrixItemIdsByMatrixId.Keys.Contains(matrix.Id))
                    .SelectMany(matrix => matrix.MatrixItems.Where(mi => message.AddedMatrixItemIdsByMatrixId[matrix.Id].Contains(mi.Id)),
                        (matrix, matrixItem) => new MatrixItemLookupItemViewModel(matrix, matrixItem))
                    .ToArray();
                _items.AddRange(newVModels);

                // Only the new entries are returned for notification; removed entries get none.
                return newVModels;
            });
        }

        public void Handle(MatrixItemHorizontalUpdatedClientMessage message)
        {
            // Selects the entries whose item id matches the message, so only those entries are
            // notified.
            ProcessMatrixItemUpdates(() =>
                _items
                    .Where(mi => message.MatrixItemId == mi.Id)
                    .ToArray());
        }

        public void Handle(MatrixItemVerticalUpdatedClientMessage message)
        {
            // Same selection as the horizontal update: the entries with the message's item id are
            // notified.
            ProcessMatrixItemUpdates(() =>
                _items
                    .Where(mi => message.MatrixItemId == mi.Id)
                    .ToArray());
        }

        public void Handle(MatrixResultsCalculatedClientMessage message)
        {
            ProcessMatrixItemUpdates(() =>
            {
                // Ids from every matrix are flattened into one array, then matched against the
                // entries keyed by their item Id.
                var matrixItemIds = message.UpdatedMatrixItemIdsByMatrixId.SelectMany(m => m.Value).ToArray();
                return _items
                    .ToDictionaryWithCapacity(item => item.Id)
                    .TryGetMany(matrixItemIds)
                    .ToArray();
            });
        }

        public void Handle(MatrixNameUpdatedClientMessage message)
        {
            // Every entry of the renamed matrix is refreshed, because its identifier includes the
            // matrix name.
            foreach (var item in _items.Where(item => item.MatrixId == message.MatrixId))
            {
                item.RefreshIdentifier();
            }
        }

        public void Handle(MatrixItemNameUpdatedClientMessage message)
        {
            // SingleOrDefault throws if two entries share the id; if no entry has it, nothing
            // happens.
            _items.SingleOrDefault(item => item.Id == message.MatrixItemId)?.RefreshIdentifier();
        }

        #endregion
    }

    /// <summary>
    /// Wraps a matrix model and one of its item models, and reads every value through from them.
    /// </summary>
    public class MatrixItemLookupItemViewModel : PropertyChangedBaseEx, IMatrixLookupItem
    {
        /// <summary>
        /// The only state this class holds apart from the two models; it changes only through
        /// RefreshIdentifier.
        /// </summary>
        private MatrixItemIdentifier _matrixItemIdentifier;
        private readonly MatrixItemDataModel _itemModel;
        private readonly MatrixDataModel _matrixModel;

        public MatrixItemLookupItemViewModel(MatrixDataModel matrix, MatrixItemDataModel matrixItem)
        {
            _matrixModel = matrix;
            _itemModel = matrixItem;
            // Set here so that the identifier is available as soon as the entry exists.
            RefreshIdentifier();
        }

        public Guid Id 
        {
            get { return _itemModel.Id; }
        }

        public Guid MatrixId
        {
            get { return _matrixModel.Id; }
        }

        public string MatrixItemName
        {
            get { return _itemModel.MatrixItemName; }
        }

        public string MatrixName
        {
            get { return _matrixModel.MatrixName; }
        }
        public decimal? EstimatedRate
        {
            get { return _itemModel.EstimatedRate; }
        }

        public MatrixItemIdentifier MatrixItemIdentifier
        {
            get { return _matrixItemIdentifier; }
            private set
            {
                // A notification is raised only when the new value differs from the old one by ==.
                if (_matrixItemIdentifier == value) return;
                _matrixItemIdentifier = value;
                NotifyOfPropertyChange(nameof(MatrixItemIdentifier));
            }
        }

        public void RefreshIdentifier()
        {
            // Built from the names as they are now, so call this after either name changes.
            MatrixItemIdentifier = new MatrixItemIdentifier(MatrixName, MatrixItemName);
        }
    }
}
