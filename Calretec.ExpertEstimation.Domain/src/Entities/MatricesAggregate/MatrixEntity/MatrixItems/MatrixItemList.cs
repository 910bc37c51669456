/*
 * Holds the items of one matrix and is where items are added in bulk, added one at a time with
 * checks, and deleted by id. Each of these operations raises ShardChanged for the matrix and then
 * one fact naming the affected items. AddItem rejects a duplicate location or a duplicate name
 * before changing anything. AddMatrixItems adds whatever it is given without those checks.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems
{
    [ProtoContract(Surrogate = typeof(MatrixItemListSurrogate))]
    public class MatrixItemList : IMatrixItemList, IGetPersisted
    {
        private readonly List<MatrixItem> _items;

        public MatrixItemList()
        {
            _items = new List<MatrixItem>();
        }

        public MatrixItemList(Guid matrixId)
        {
            MatrixId = matrixId;
            LockId = Guid.NewGuid();
            _items = new List<MatrixItem>();
        }

        /// <summary>
        /// The given list becomes the backing list itself rather than a copy, so the caller and
        /// this instance share it.
        /// </summary>
        [JsonConstructor]
        public MatrixItemList(
            Guid matrixId,
            Guid lockId,
            List<MatrixItem> items)
        {
            MatrixId = matrixId;
            LockId = lockId;
            _items = items;
        }

        public Guid MatrixId { get; private set; }

        public Guid LockId { get; private set; }

        public IEnumerable<MatrixItem> Items => _items;

        /// <summary>
        /// Ids are collected in input order. An empty input still raises both facts and returns an
        /// empty array.
        /// </summary>
        public Guid[] AddMatrixItems(Guid projectId, IEnumerable<MatrixItem> itemsToAdd)
        {
            var ids = new List<Guid>();

            foreach (var itemToAdd in itemsToAdd)
            {
                _items.Add(itemToAdd);

                ids.Add(itemToAdd.Id);
            }

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixItemsAdded(projectId, MatrixId, itemsToAdd.ToArray()));

            return ids.ToArray();
        }

        public MatrixItem AddItem(
            Guid projectId,
            Guid matrixId,
            string matrixItemName,
            int vertical,
            int horizontal,
            Guid matrixCostEstimateTemplateId,
            IDictionary<Guid, decimal> attributeValues)
        {
            var location = new MatrixItemLocation(vertical, horizontal);

            // The location is checked before the name, so an input that clashes on both throws the
            // location message. Name comparison is ordinal and case-sensitive, unlike the
            // case-insensitive check on define names.
            if (_items.Any(i => Equals(i.Location, location)))
            {
                throw new ExpertEstimationException(Resources.MatrixItemVerticalHorizontalCombinationsMustBeUnique);
            }

            if (_items.Any(i => i.MatrixItemName == matrixItemName))
            {
                throw new ExpertEstimationException(Resources.MatrixItemNameMustBeUnique);
            }

            var matrixItem = new MatrixItem(MatrixId, matrixItemName, vertical, horizontal, matrixCostEstimateTemplateId);

            // Attribute values go straight into the item's dictionary rather than through
            // SetAttributeValue, and the new item is announced only through MatrixItemsAdded.
            matrixItem.Attributes.AddRange(attributeValues);

            _items.Add(matrixItem);

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixItemsAdded(projectId, matrixId, new[] { matrixItem }));

            return matrixItem;
        }

        /// <summary>
        /// Ids with no matching item are ignored. The matches are collected into an array before
        /// removal, so the list is not changed while it is being enumerated. Both facts are raised
        /// even when nothing matched, carrying an empty array.
        /// </summary>
        public MatrixItem[] Delete(Guid projectId, Guid matrixId, Guid[] matrixItemIds)
        {
            var matrixItems = _items
                .Where(mi => matrixItemIds.Contains(mi.Id))
                .ToArray();

            matrixItems.ForEach(mi => _items.Remove(mi));

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixItemsDeleted(projectId, matrixId, matrixItems));

            return matrixItems;
        }
    }
}
