/*
 * Holds a project's escalation schedule item results keyed by item id, with the cash flow scenario
 * they belong to. SetItemResults clears the items, adds each result through the shard type check
 * and then records the scenario. ClearResults empties the items and resets the scenario to null.
 * GetConcurrentDictionaryOfShardsById gives a concurrent snapshot of the items.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
	[ProtoContract(Surrogate = typeof(Surrogates.EscalationItemResultsSurrogate))]
	public class EscalationItemResults : CalculatedAggregateWithinAProject, IEscalationItemResults, IShardOwner<IEscalationScheduleItemResult>
	{
		public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

		private IDictionary<Guid, IEscalationScheduleItemResult> _itemsById = default;

		public EscalationItemResults()
		{
		}

		public EscalationItemResults(Guid projectId) : base(projectId)
		{
		}

		public EscalationItemResults(Guid projectId, DateTimeOffset? lastCalculated, Guid? cashFlowScenarioId, IDictionary<Guid, SerializableType> shardTypesById) : base(projectId, lastCalculated)
		{
			CashFlowScenarioId = cashFlowScenarioId;

			// A null argument keeps the empty default dictionary, which also sizes the lazily
			// created ItemsById.
			if (shardTypesById is not null)
			{
				ShardTypesById = shardTypesById;
			}
		}

		/// <summary>
		/// Duplicate item ids make Dictionary.Add throw ArgumentException part-way, leaving the
		/// scenario null and only the earlier results stored.
		/// </summary>
		public void SetItemResults(IEnumerable<EscalationScheduleItemResult> itemResults, Guid scenarioId)
		{
			ClearResults();

			foreach (var result in itemResults)
				((IShardOwner)this).AddShard(result);

			CashFlowScenarioId = scenarioId;
		}

		public void ClearResults()
		{
			ItemsById.Clear();
			CashFlowScenarioId = null;
		}

		public Guid? CashFlowScenarioId { get; private set; }

		/// <summary>
		/// Read-only collection over the item values, left out of protobuf serialization.
		/// </summary>
		[ProtoIgnore]
		public IReadOnlyCollection<IEscalationScheduleItemResult> ItemResults => ItemsById.Values.AsReadOnly();

		IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
		{
			var shardsById = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
			foreach (var kvp in ItemsById)
				shardsById.TryAdd(kvp.Key, kvp.Value);

			return shardsById;
		}

		void IShardOwner.AddShard(IShard shard)
		{
			if (shard is not IEscalationScheduleItemResult item)
				throw new InvalidShardTypeException(shard.GetType().Name, nameof(IEscalationScheduleItemResult));

			ItemsById.Add(item.Id, item);
		}

		public void ExecuteAfterLoad()
		{
		}

		/// <summary>
		/// Created on first read, presized to the number of recorded shard types.
		/// </summary>
		[ProtoIgnore]
		public IDictionary<Guid, IEscalationScheduleItemResult> ItemsById => this._itemsById ?? (this._itemsById = new Dictionary<Guid, IEscalationScheduleItemResult>(ShardTypesById.Count));
	}

}
