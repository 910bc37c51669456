/*
 * Holds one project's direct cost schedule as items keyed by id, plus a separate map of each
 * item's line number. Every AddItem overload goes through DoAdd, which builds the item, registers
 * it through the IShardOwner.AddShard type check, records its line number and raises a
 * ShardChanged fact; DeleteItem undoes these steps. Two load constructors rebuild state: one from
 * item objects, the other from shard types and saved line numbers, which ExecuteAfterLoad later
 * copies onto the items. The item map is created on first use, and protobuf-net serializes the
 * class through a surrogate rather than directly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Autofac;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Logging;
using Calretec.ExpertEstimation.Security.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate
{
    /// <summary>
    /// The privilege attribute ties editing to EditDirectCostSchedulePrivilege, and the
    /// ProtoContract surrogate means protobuf-net writes and reads DirectCostScheduleSurrogate in
    /// place of this class.
    /// </summary>
    [Privilege(typeof(EditDirectCostSchedulePrivilege))]
    [ProtoContract(Surrogate = typeof(DirectCostScheduleSurrogate))]
    public class DirectCostSchedule :
        OneToOneAggregateOfAProject,
        IDirectCostSchedule
    {
        /// <summary>
        /// Besides the load constructor that replaces it, its only use here is the starting
        /// capacity of ItemsById.
        /// </summary>
        public IDictionary<Guid, SerializableType> ShardTypesById { get; } =
            new Dictionary<Guid, SerializableType>();

        /// <summary>
        /// Left null until ItemsById first creates it, so it is always a plain Dictionary.
        /// </summary>
        IDictionary<Guid, IDirectCostScheduleItem> _itemsById;
        /// <summary>
        /// This is the source of truth for line numbers across loads; the load constructor may
        /// replace it with the caller's dictionary.
        /// </summary>
        readonly IDictionary<Guid, int> _lineNumbersByItemId = new ConcurrentDictionary<Guid, int>();
        /// <summary>
        /// Taken only by AddItem(Guid), so that reading the count and adding the item happen as one
        /// step.
        /// </summary>
        readonly object _itemsLock = new();
        /// <summary>
        /// Each new instance gets a fresh id; the load constructors overwrite it with the stored
        /// one.
        /// </summary>
        public Guid SpreadNominationLockRecordId { get; } = Guid.NewGuid();

        public DirectCostSchedule(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Without a project id, a fresh Guid is passed to the base constructor as the project id.
        /// </summary>
        public DirectCostSchedule()
            : base(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Used after retrieval from data store
        /// </summary>
        public DirectCostSchedule(Guid projectId, IEnumerable<IDirectCostScheduleItem> items, Guid spreadNominationLockRecordId) : this(projectId)
        {
            // A null item list yields an empty schedule rather than an error.
            if (items != null)
            {
                // Each item goes through AddShard, so a non-item shard throws
                // InvalidShardTypeException and a repeated id throws from Dictionary.Add. No line
                // numbers are recorded here and no facts are raised.
                foreach (IDirectCostScheduleItem directCostScheduleItem in items)
                {
                    ((IShardOwner)this).AddShard(directCostScheduleItem);
                }
            }
            // Assigned after this(projectId), overriding the fresh id set by the field
            // initializer.
            SpreadNominationLockRecordId = spreadNominationLockRecordId;
        }

        /// <summary>
        /// Used after retrieval from data store
        /// </summary>
        public DirectCostSchedule(Guid projectId, Guid spreadNominationLockRecordId,
            IDictionary<Guid, SerializableType> shardTypesById, IDictionary<Guid, int> lineNumbersByItemId) : this(projectId)
        {
            // Allowed because a get-only auto-property can be assigned in a constructor.
            ShardTypesById = shardTypesById;
            // A null map falls back to an empty ConcurrentDictionary, so later lookups and
            // removals never see null.
            _lineNumbersByItemId = lineNumbersByItemId ?? new ConcurrentDictionary<Guid, int>();
            SpreadNominationLockRecordId = spreadNominationLockRecordId;
        }

        /// <summary>
        /// Returns a snapshot copy. Items added or removed afterward do not appear in it, and
        /// TryAdd cannot fail because the source keys are already unique.
        /// </summary>
        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            // Concurrency level is the processor count and capacity is the current item count.
            var dictionary = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
            foreach (KeyValuePair<Guid, IDirectCostScheduleItem> kvp in ItemsById)
            {
                dictionary.TryAdd(kvp.Key, kvp.Value);
            }
            return dictionary;
        }

        void IShardOwner.AddShard(IShard shard)
        {
            // Only IDirectCostScheduleItem shards are accepted; the exception names the actual
            // type and the expected interface.
            if (shard is not IDirectCostScheduleItem item)
            {
                throw new InvalidShardTypeException(shard.GetType().Name, nameof(IDirectCostScheduleItem));
            }
            // Dictionary.Add throws on an id that is already present.
            ItemsById.Add(shard.Id, item);
        }

        /// <summary>
        /// Excluded from protobuf serialization, so items are carried by the surrogate or reloaded
        /// through the constructors.
        /// </summary>
        [ProtoIgnore]
        public IDictionary<Guid, IDirectCostScheduleItem> ItemsById =>
            _itemsById ?? (_itemsById = new Dictionary<Guid, IDirectCostScheduleItem>(ShardTypesById.Count));


        public IDictionary<Guid, int> LineNumbersByItemId => _lineNumbersByItemId;

        public IDirectCostScheduleItem AddItem(Guid costEstimateId)
        {
            int lineNumber;
            IDirectCostScheduleItem item;

            lock (_itemsLock)
            {
                // The new item goes after all existing ones: with 3 items the line number is 4.
                // The checked context throws OverflowException instead of wrapping if the count is
                // int.MaxValue.
                lineNumber = checked(ItemsById.Count + 1);   // this means 'end'
                // DoAdd runs inside the lock, so concurrent calls to this overload cannot compute
                // the same line number.
                item = DoAdd(() => new DirectCostScheduleItem(lineNumber, costEstimateId));
            }

            return item;
        }
        /// <summary>
        /// Pushes saved line numbers onto the loaded items. Items with no saved entry keep the
        /// number they already carry. With the constructor that takes line numbers but no items,
        /// items must be added through AddShard before this call, or nothing is updated.
        /// </summary>
        public void ExecuteAfterLoad()
        {
            foreach (var shard in ItemsById.Values)
            {
                // Each item is cast to ICostScheduleItem to reach SetLineNumberWithoutFact.
                if (_lineNumbersByItemId.TryGetValue(shard.Id, out int lineNumber))
                {
                    ((ICostScheduleItem) shard).SetLineNumberWithoutFact(lineNumber);
                }
            }
        }

        /// <summary>
        /// The caller supplies the line number. It is not checked against existing items, and this
        /// overload does not take _itemsLock.
        /// </summary>
        public IDirectCostScheduleItem AddItem(int lineNumber, Guid costEstimateId)
        {
            return DoAdd(() => new DirectCostScheduleItem(lineNumber, costEstimateId));
        }

#region Allows a project to be imported/cloned

        /// <summary>
        /// Always creates a new id, so importing the same source twice gives distinct items;
        /// isQuoted is always false.
        /// </summary>
        public IDirectCostScheduleItem AddItem(int lineNumber,
            string itemNumber, string description,
            string formula,
            decimal? quantity,
            Guid? resourceId,
            string unit,
            bool excludedFromProject,
            CostScheduleItemType itemType,
            CostScheduleItemState itemState,
            decimal? lockedSellRate,
            Guid costEstimateId,
            Guid parentId,
            Guid effectiveParentId,
            decimal? provisionalSum,
            NominationType nominationType,
            decimal nominationValue,
            MatrixItemIdentifier matrixItemIdentifier,
            CostScheduleItemWeighting itemWeighting,
            decimal? totalPercentageAllocated,
            IDictionary<Guid, decimal?> directAllocations,
            bool isHidden,
            decimal? estimateQuantity,
            Dictionary<Guid, string> userColumnValues,
            decimal? anticipatedValue,
            AnticipatedValueType anticipatedValueType,
            Color? highlight,
            bool underline,
            bool italics,
            bool bold,
            string zeroSellText,
            bool receivingOverhead,
            bool receivingMargin,
            bool receivingPreAdjustment,
            bool receivingPostAdjustment,
            bool receivingRiskAndOpportunities,
            bool receivingHiddenItem,
            ApplyMarginToItemType applyToItemType,
            MarginType marginType,
            decimal marginValue,
            DurationPeriodLength durationType,
            decimal? duration,
            Guid[] linkedItemNoteIds,
            bool hasPrecedingPageBreak)
        {
            return
            DoAdd(() => new DirectCostScheduleItem(
                Guid.NewGuid(),
                lineNumber,
                itemNumber,
                description,
                formula,
                quantity,
                resourceId,
                unit,
                excludedFromProject,
                itemType,
                itemState,
                lockedSellRate,
                costEstimateId,
                parentId,
                effectiveParentId,
                provisionalSum,
                nominationType,
                nominationValue,
                matrixItemIdentifier,
                itemWeighting,
                totalPercentageAllocated,
                directAllocations,
                estimateQuantity,
                userColumnValues,
                durationType,
                duration,
                linkedItemNoteIds,
                anticipatedValue,
                anticipatedValueType,
                highlight,
                underline,
                italics,
                bold,
                isHidden,
                zeroSellText,
                receivingOverhead,
                receivingMargin,
                receivingPreAdjustment,
                receivingPostAdjustment,
                receivingRiskAndOpportunities,
                receivingHiddenItem,
                applyToItemType,
                marginType,
                marginValue,
                isQuoted: false,
                hasPrecedingPageBreak));
        }

        /// <summary>
        /// Keeps the given id, always passes a null zero-sell text and sets isQuoted to false. Its
        /// parameters list itemWeighting before matrixItemIdentifier, unlike the other import
        /// overload, so positional callers must follow this order.
        /// </summary>
        public IDirectCostScheduleItem AddItem(Guid id,
            int lineNumber,
            string itemNumber, string description,
            string formula,
            decimal? quantity,
            Guid? resourceId,
            string unit,
            bool excludedFromProject,
            CostScheduleItemType itemType,
            CostScheduleItemState itemState,
            decimal? lockedSellRate,
            Guid costEstimateId,
            Guid parentId,
            Guid effectiveParentId,
            decimal? provisionalSum,
            NominationType nominationType,
            decimal nominationValue,
            CostScheduleItemWeighting itemWeighting,
            decimal? totalPercentageAllocated,
            IDictionary<Guid, decimal?> directAllocations,
            MatrixItemIdentifier matrixItemIdentifier,
            decimal? estimatedQuantity,
            Dictionary<Guid, string> userColumnValues,
            decimal? anticipatedValue,
            AnticipatedValueType anticipatedValueType,
            Color? highlight,
            bool underline,
            bool italics,
            bool bold,
            bool isHidden,
            bool receivingOverhead,
            bool receivingMargin,
            bool receivingPreAdjustment,
            bool receivingPostAdjustment,
            bool receivingRiskAndOpportunities,
            bool receivingHiddenItem,
            ApplyMarginToItemType applyToItemType,
            MarginType marginType,
            decimal marginValue,
            DurationPeriodLength durationType,
            decimal? duration, Guid[] linkedItemNoteIds,
            bool hasPrecedingPageBreak)
        {
            return
                DoAdd(() => new DirectCostScheduleItem(
                    id,
                    lineNumber,
                    itemNumber,
                    description,
                    formula,
                    quantity,
                    resourceId,
                    unit,
                    excludedFromProject,
                    itemType,
                    itemState,
                    lockedSellRate,
                    costEstimateId,
                    parentId,
                    effectiveParentId,
                    provisionalSum,
                    nominationType,
                    nominationValue,
                    matrixItemIdentifier,
                    itemWeighting,
                    totalPercentageAllocated,
                    directAllocations,
                    estimatedQuantity,
                    userColumnValues,
                    durationType,
                    duration,
                    linkedItemNoteIds,
                    anticipatedValue,
                    anticipatedValueType,
                    highlight,
                    underline,
                    italics,
                    bold,
                    isHidden,
                    zeroSellText: null,
                    receivingOverhead,
                    receivingMargin,
                    receivingPreAdjustment,
                    receivingPostAdjustment,
                    receivingRiskAndOpportunities,
                    receivingHiddenItem,
                    applyToItemType,
                    marginType,
                    marginValue,
                    isQuoted: false,
                    hasPrecedingPageBreak));
        }

        #endregion

        /// <summary>
        /// The shared add path for all AddItem overloads: build the item, register it, record its
        /// line number, raise the fact.
        /// </summary>
        IDirectCostScheduleItem DoAdd(Func<DirectCostScheduleItem> factory)
        {
            DirectCostScheduleItem item = factory();
            ((IShardOwner) this).AddShard(item);
            // Runs only after AddShard succeeds, so a rejected or duplicate item leaves no line
            // number behind.
            _lineNumbersByItemId[item.Id] = item.LineNumber;
            // Raised after the item is in ItemsById, so handlers can find it there.
            DomainFacts.Raise<ShardChanged>(new(item));
            return item;
        }

        /// <summary>
        /// Looks up the item by id rather than using the argument, so a different instance with the
        /// same id still removes the stored item.
        /// </summary>
        public virtual void DeleteItem(IDirectCostScheduleItem directCostScheduleItem)
        {
            if (ItemsById.TryGetValue(directCostScheduleItem.Id, out IDirectCostScheduleItem item) is false)
            {
                // Deleting an unknown item is silently ignored and raises no fact.
                return;
            }
            _lineNumbersByItemId.Remove(item.Id);
            // Raised before the item leaves ItemsById, so handlers still see it in the collection.
            DomainFacts.Raise<ShardChanged>(new(item));
            ItemsById.Remove(item.Id);
        }
    }
}
