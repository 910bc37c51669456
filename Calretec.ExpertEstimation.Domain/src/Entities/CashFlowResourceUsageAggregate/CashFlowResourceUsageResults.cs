/*
 * Stores a project's resource-usage results for one cash-flow scenario as a set of daily-result
 * shards keyed by id. The shards live in the lazily created ItemsById map and enter only through
 * the explicit IShardOwner.AddShard. That method accepts only ICashFlowResourceUsageDailyResult
 * and rejects duplicate ids. SetCashFlowResourceUsageResults replaces the whole set and raises a
 * ShardChanged fact per daily result. The constructor adds results without raising facts.
 * GetConcurrentDictionaryOfShardsById hands out a copy of the shards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using ProtoBuf;

using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    [ProtoContract(Surrogate = typeof(CashFlowResourceUsageResultsSurrogate))]
    public class CashFlowResourceUsageResults : CalculatedAggregateWithinAProject, ICashFlowResourceUsageResults
    {
        /// <summary>
        /// Starts empty. The shardTypesById constructor replaces it with the given dictionary.
        /// AddShard never writes to it.
        /// </summary>
        public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

        public CashFlowResourceUsageResults()
        {
        }

        public CashFlowResourceUsageResults(Guid projectId) : base(projectId)
        {
        }

        public CashFlowResourceUsageResults(Guid projectId, Guid cashFlowScenarioId, IEnumerable<CashFlowResourceUsageDailyResult> dailyResults, DateTimeOffset? lastCalculated) : base(projectId, lastCalculated)
        {
            CashFlowScenarioId = cashFlowScenarioId;

            // A null sequence leaves the results with no shards.
            if (dailyResults == null)
                return;

            foreach (CashFlowResourceUsageDailyResult item in dailyResults)
                ((IShardOwner)this).AddShard(item);
        }

        public CashFlowResourceUsageResults(Guid projectId, Guid cashFlowScenarioId, IDictionary<Guid, SerializableType> shardTypesById, DateTimeOffset? lastCalculated) : base(projectId, lastCalculated)
        {
            CashFlowScenarioId = cashFlowScenarioId;

            ShardTypesById = shardTypesById;
        }

        /// <summary>
        /// Created on first access with an initial capacity equal to the ShardTypesById count. For
        /// example, 5 recorded shard types give a capacity of 5. It is excluded from protobuf
        /// serialization.
        /// </summary>
        private IDictionary<Guid, ICashFlowResourceUsageDailyResult> _itemsById;
        [ProtoIgnore]
        public virtual IDictionary<Guid, ICashFlowResourceUsageDailyResult> ItemsById => _itemsById ??
                                                                                         (_itemsById =
                                                                                              new Dictionary
                                                                                                  <Guid,
                                                                                                      ICashFlowResourceUsageDailyResult
                                                                                                  >(ShardTypesById.Count));

        /// <summary>
        /// Clears first, so no earlier shard survives. A null array leaves ItemsById empty and
        /// still updates the scenario id. A duplicate id in the array throws from AddShard after
        /// the earlier items have already been added.
        /// </summary>
        public void SetCashFlowResourceUsageResults(CashFlowResourceUsageDailyResult[] dailyResults
                                                  , Guid                               cashFlowScenarioId)
        {
            ItemsById.Clear();

            dailyResults?.ForEach(dr =>
                                  {
                                      ((IShardOwner)this).AddShard(dr);
                                      DomainFacts.Raise(new ShardChanged(dr));
                                  });

            CashFlowScenarioId = cashFlowScenarioId;
        }

        public Guid CashFlowScenarioId { get; private set; }

        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            // The concurrency level matches the processor count and the initial capacity matches
            // the current shard count.
            var result = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);

            // Copies the entries, so shards added or cleared later are not reflected in the
            // returned dictionary.
            foreach (KeyValuePair<Guid, ICashFlowResourceUsageDailyResult> item in ItemsById)
                result.TryAdd(item.Key, item.Value);

            return result;
        }

        public void ExecuteAfterLoad()
        { }

        void IShardOwner.AddShard(IShard shard)
        {
            // Shards of any other type throw before the map is touched.
            if (!(shard is ICashFlowResourceUsageDailyResult item))
                throw new InvalidShardTypeException(shard.GetType().Name, nameof(ICashFlowResourceUsageDailyResult));

            // Dictionary.Add throws on a repeated shard id rather than overwriting the existing
            // entry.
            ItemsById.Add(shard.Id, item);
        }
    }
}
