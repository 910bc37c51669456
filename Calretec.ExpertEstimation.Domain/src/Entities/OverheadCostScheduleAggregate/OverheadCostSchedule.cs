/*
 * Holds one project's overhead cost schedule items keyed by id, plus a separate map of each item's
 * line number that is kept alongside the shard type map. Every AddItem overload goes through
 * DoAdd, which builds the item, registers it with AddShard, records its line number and raises a
 * ShardChanged fact. DeleteItem undoes this: it drops the line number, raises the fact, then
 * removes the item. ExecuteAfterLoad copies stored line numbers back onto items once they have
 * been loaded, without raising facts. The item dictionary is created lazily on first access.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;
using Environment = System.Environment;

namespace Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;

[ProtoContract(Surrogate = typeof(OverheadCostScheduleSurrogate))]
public class OverheadCostSchedule : OneToOneAggregateOfAProject, IOverheadCostSchedule, IShardOwner<IOverheadCostScheduleItem>, IShardOwner, IGetPersisted
{
		/// <summary>
		/// Replaced by the restoring constructor when it is given a non-null map; otherwise starts
		/// empty.
		/// </summary>
		public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();
		private IDictionary<Guid, IOverheadCostScheduleItem> _itemsById;

		/// <summary>
		/// Line numbers live here as well as on the items so ExecuteAfterLoad can reapply them to
		/// loaded items.
		/// </summary>
		private readonly IDictionary<Guid, int> _lineNumbersByItemId = new ConcurrentDictionary<Guid, int>();

		/// <summary>
		/// Taken only by the AddItem overload that picks its own line number; the other overloads
		/// do not lock.
		/// </summary>
		private readonly object _itemsLock = new();

		public OverheadCostSchedule()
		{
		}

		public OverheadCostSchedule(Guid projectId): base(projectId)
		{
		}
		public OverheadCostSchedule(Guid projectId, IEnumerable<IOverheadCostScheduleItem> items)
			: base(projectId)
		{
			// A null sequence leaves the schedule empty.
			if (items == null)
			{
				return;
			}

			// Items added here get no line number entry and raise no fact. A non-schedule item or
			// a repeated id throws.
			foreach (IOverheadCostScheduleItem item in items)
			{
				((IShardOwner)this).AddShard(item);
			}
		}

		/// <summary>
		/// Adds no items; ItemsById starts empty, with the shard type count as its initial
		/// capacity.
		/// </summary>
		public OverheadCostSchedule(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById, IDictionary<Guid, int> lineNumbersByItemId)
			: this(projectId)
		{
			if (shardTypesById != null)
			{
				ShardTypesById = shardTypesById;
			}
			// A null map is replaced with a new empty one, so the field is never null.
			_lineNumbersByItemId = lineNumbersByItemId ?? new ConcurrentDictionary<Guid, int>();
		}

		IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
		{
			// Builds a copy sized to the current item count, so later adds or deletes do not
			// change the returned dictionary.
			var items = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
			foreach (KeyValuePair<Guid, IOverheadCostScheduleItem> item in ItemsById)
			{
				items.TryAdd(item.Key, item.Value);
			}

			return items;
		}

		void IShardOwner.AddShard(IShard shard)
		{
			// Any shard that is not a schedule item is rejected, and the exception names its
			// actual type.
			if ((object)shard is not IOverheadCostScheduleItem scheduleItem)
			{
				throw new InvalidShardTypeException(((object)shard).GetType().Name, "IOverheadCostScheduleItem");
			}

			// Dictionary.Add throws on an id that is already present, so an existing item is never
			// silently overwritten.
			ItemsById.Add(((IIdentifiable)shard).Id, scheduleItem);
		}

		public IDictionary<Guid, int> LineNumbersByItemId => _lineNumbersByItemId;

		public void ExecuteAfterLoad()
		{
			// Items with no stored entry keep the line number they already have.
			foreach (IOverheadCostScheduleItem itemsValue in ItemsById.Values)
			{
				if (_lineNumbersByItemId.TryGetValue(itemsValue.Id, out var lineNumber))
				{
					itemsValue.SetLineNumberWithoutFact(lineNumber);
				}
			}
		}

		public IOverheadCostScheduleItem AddItem(Guid costEstimateId)
		{
			int lineNumber;
			IOverheadCostScheduleItem result;
			lock (_itemsLock)
			{
				// The next line number is the item count plus one: with three items, the new one
				// gets 4. checked throws OverflowException instead of wrapping past int.MaxValue.
				// The lock keeps the count read and the insert together.
				lineNumber = checked(ItemsById.Count + 1);
				result = DoAdd(() => new OverheadCostScheduleItem(lineNumber, costEstimateId));
			}

			return result;
		}

		/// <summary>
		/// The caller's line number is used as given, with no check against existing ones.
		/// </summary>
		public IOverheadCostScheduleItem AddItem(int lineNumber, Guid costEstimateId)
		{
			return DoAdd(() => new OverheadCostScheduleItem(lineNumber, costEstimateId));
		}

		public IOverheadCostScheduleItem AddItem(int lineNumber, string itemNumber, string description, string formula, decimal? quantity, Guid? resourceId, string unit, bool excludedFromProject, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? lockedSellRate, Guid costEstimateId, CostScheduleItemWeighting itemWeighting, decimal? totalPercentageAllocated, IDictionary<Guid, decimal?> directAllocations, Guid parentId, Guid effectiveParentId, decimal? estimatedQuantity, Dictionary<Guid, string> userColumnValues, DurationPeriodLength durationType, decimal? duration, Guid[] linkedItemNoteIds, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType, System.Windows.Media.Color? highlight = null, bool underline = false, bool italics = false, bool bold = false, ApplyMarginToItemType applyToItemType = ApplyMarginToItemType.Project, MarginType marginType = MarginType.ExtraMargin, decimal marginValue = 0.00m, bool hasPrecedingPageBreak = false)
		{
			// Gives the new item a fresh random id.
			return DoAdd(() => new OverheadCostScheduleItem(Guid.NewGuid(), lineNumber, itemNumber, description, formula, quantity, resourceId, unit, excludedFromProject, itemType, itemState, lockedSellRate, costEstimateId, itemWeighting, totalPercentageAllocated, directAllocations, parentId, effectiveParentId, durationType, duration, estimatedQuantity, userColumnValues, linkedItemNoteIds, anticipatedValue, anticipatedValueType, highlight, underline, italics, bold, applyToItemType, marginType, marginValue, false, hasPrecedingPageBreak));
		}

		public IOverheadCostScheduleItem AddItem(Guid id, int lineNumber, string itemNumber, string description, string formula, decimal? quantity, Guid? resourceId, string unit, bool excludedFromProject, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? lockedSellRate, Guid costEstimateId, CostScheduleItemWeighting itemWeighting, decimal? totalPercentageAllocated, IDictionary<Guid, decimal?> directAllocations, Guid parentId, Guid effectiveParentId, decimal? estimatedQuantity, Dictionary<Guid, string> userColumnValues, decimal? anticipatedValue, decimal? anticipatedRate, decimal? anticipatedTotal, AnticipatedValueType anticipatedValueType, System.Windows.Media.Color? highlight, bool underline, bool italics, bool bold, ApplyMarginToItemType applyToItemType, MarginType marginType, decimal marginValue, DurationPeriodLength durationType, decimal? duration, Guid[] linkedItemNoteIds, bool hasPreceedingPageBreak)
		{
			// Keeps the caller's id, so an id already in the schedule makes AddShard throw before
			// anything is recorded.
			return DoAdd(() => new OverheadCostScheduleItem(id, lineNumber, itemNumber, description, formula, quantity, resourceId, unit, excludedFromProject, itemType, itemState, lockedSellRate, costEstimateId, itemWeighting, totalPercentageAllocated, directAllocations, parentId, effectiveParentId, durationType, duration, estimatedQuantity, userColumnValues, linkedItemNoteIds, anticipatedValue, anticipatedValueType, highlight, underline, italics, bold, applyToItemType, marginType, marginValue, false, hasPreceedingPageBreak));
		}

		private IOverheadCostScheduleItem DoAdd(Func<OverheadCostScheduleItem> factory)
		{
			// AddShard runs first, so if it throws, no line number is stored and no fact is
			// raised.
			OverheadCostScheduleItem mutableItem = factory();
			((IShardOwner)this).AddShard(mutableItem);
			_lineNumbersByItemId[mutableItem.Id] = mutableItem.LineNumber;
			DomainFacts.Raise<ShardChanged>(new ShardChanged(mutableItem));
			return mutableItem;
		}

		public void DeleteItem(IOverheadCostScheduleItem overheadCostScheduleItem)
		{
			// An item that is not in the schedule is ignored.
			if (!ItemsById.TryGetValue(overheadCostScheduleItem.Id, out var value))
			{
				return;
			}

			_lineNumbersByItemId.Remove(value.Id);
			// The fact is raised while the item is still in ItemsById; it is removed only
			// afterwards.
			DomainFacts.Raise<ShardChanged>(new ShardChanged(value));
			ItemsById.Remove(overheadCostScheduleItem.Id);
		}

		/// <summary>
		/// Left out of protobuf serialization; the lazy dictionary is sized from
		/// ShardTypesById.Count.
		/// </summary>
		[ProtoIgnore]
		public IDictionary<Guid, IOverheadCostScheduleItem> ItemsById => _itemsById ?? (_itemsById = new Dictionary<Guid, IOverheadCostScheduleItem>(ShardTypesById.Count));
}
