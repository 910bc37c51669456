/*
 * Holds a project's escalation activity results keyed by activity id, along with the cash flow
 * scenario they were produced for. SetActivityResults replaces the whole set and records the
 * scenario, while ClearResults empties it and resets the scenario to null. The summary members
 * merge the stored values into new EscalatedResourceValue instances on each call rather than
 * caching them.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
	[ProtoContract(Surrogate = typeof(Surrogates.EscalationActivityResultsSurrogate))]
	public class EscalationActivityResults : CalculatedAggregateWithinAProject, IEscalationActivityResults, IShardOwner<IEscalationActivityResult>
	{
		public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

		private IDictionary<Guid, IEscalationActivityResult> _itemsById = default;

		public EscalationActivityResults()
		{
		}

		public EscalationActivityResults(Guid projectId) : base(projectId)
		{
		}

		public EscalationActivityResults(Guid projectId, DateTimeOffset? lastCalculated, Guid? cashFlowScenarioId, IDictionary<Guid, SerializableType> shardTypesById) : base(projectId, lastCalculated)
		{
			CashFlowScenarioId = cashFlowScenarioId;

			// A null argument keeps the empty default dictionary instead of replacing it.
			if (shardTypesById is not null)
			{
				ShardTypesById = shardTypesById;
			}
		}

		/// <summary>
		/// The scenario id is written only after every result is added. If an add throws, for an
		/// invalid type or a duplicate Id, the scenario stays null from ClearResults.
		/// </summary>
		public void SetActivityResults(IEnumerable<EscalationActivityResult> activityResults, Guid scenarioId)
		{
			ClearResults();

			foreach (var result in activityResults)
				((IShardOwner)this).AddShard(result);

			CashFlowScenarioId = scenarioId;
		}

		public void ClearResults()
		{
			ItemsById.Clear();
			CashFlowScenarioId = null;
		}

		public EscalatedResourceValue GetSummarisedEscalationValuesResultsForScheduleIds(HashSet<Guid> ids)
		{
			// Flattens the item results of every activity and keeps those whose item id is in ids;
			// an item id found under two activities contributes both of its values to the sum.
			return new EscalatedResourceValue(ItemsById.Values
				.SelectMany(a => a.ItemEscalationResults)
				.Where(i => ids.Contains(i.Key))
				.Select(i => i.Value.ResourceEscalationValues).ToArray());
		}

		[ProtoIgnore]
		public IDictionary<Guid, IEscalationActivityResult> ItemsById => _itemsById ?? (_itemsById = new Dictionary<Guid, IEscalationActivityResult>(ShardTypesById.Count));

		public EscalatedResourceValue SummarisedResourceEscalationValues
		{
			get
			{
				// Merges twice: each activity first sums its own items, then those sums are
				// combined.
				return new EscalatedResourceValue(ItemsById.Values.Select(ier => ier.SummarisedResourceEscalationValues).ToArray());
			}
		}

		public void ExecuteAfterLoad()
		{
		}

		public Guid? CashFlowScenarioId { get; private set; }

		IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
		{
			var shardsById = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
			foreach (var kvp in ItemsById)
				shardsById.TryAdd(kvp.Key, kvp.Value);

			return shardsById;
		}

		void IShardOwner.AddShard(IShard shard)
		{
			if (shard is not IEscalationActivityResult item)
				throw new InvalidShardTypeException(shard.GetType().Name, nameof(IEscalationActivityResult));

			ItemsById.Add(item.Id, item);
		}
	}
}
