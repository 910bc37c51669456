/*
 * Holds the calculated daily results of a project's cash flow, keyed by shard id. SetDailyResults
 * clears the map, then sends each result through the IShardOwner AddShard path, which checks its
 * type and adds it, before raising ShardChanged for it. GetConcurrentDictionaryOfShardsById hands
 * out a concurrent copy of the same map, and DailyResults reads it back sorted by period end date.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    /// <summary>
    /// The calculated daily results of a project's active cash flow scenario; each daily result
    /// is stored as its own shard.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowResultsSurrogate))]
    public class CashFlowResults : CalculatedAggregateWithinAProject, ICashFlowResults
    {
        /// <summary>
        /// Created lazily on the first read of ItemsById.
        /// </summary>
        private IDictionary<Guid, ICashFlowScenarioDailyResult> _itemsById;

        public CashFlowResults()
        {
        }

        public CashFlowResults(Guid projectId) : base(projectId)
        {
        }

        public CashFlowResults(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById, DateTimeOffset? lastCalculated)
            : base(projectId, lastCalculated)
        {
            // A null map becomes empty; its count only sizes the first capacity of ItemsById.
            ShardTypesById = shardTypesById ?? new Dictionary<Guid, SerializableType>();
        }

        public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

        /// <summary>
        /// Excluded from the protobuf members; sized from ShardTypesById, so 30 shard types give
        /// room for 30 results before the dictionary grows.
        /// </summary>
        [ProtoIgnore]
        public IDictionary<Guid, ICashFlowScenarioDailyResult> ItemsById =>
            _itemsById ??= new Dictionary<Guid, ICashFlowScenarioDailyResult>(ShardTypesById.Count);

        /// <summary>
        /// The daily results in date order.
        /// </summary>
        public IReadOnlyCollection<ICashFlowScenarioDailyResult> DailyResults =>
            ItemsById.Values.OrderBy(r => r.PeriodEndDate).ToArray();

        /// <summary>
        /// Replaces all daily results; a fact is raised for each new one once it is added.
        /// </summary>
        public void SetDailyResults(CashFlowScenarioDailyResult[] dailyResults)
        {
            // Clearing comes first, so a null array leaves no results rather than keeping the old
            // ones.
            ItemsById.Clear();

            if (dailyResults == null)
                return;

            // Each result is added before its fact is raised, so a duplicate id throws before its
            // fact and leaves the earlier results added with their facts already raised.
            foreach (var dailyResult in dailyResults)
            {
                ((IShardOwner)this).AddShard(dailyResult);
                DomainFacts.Raise(new ShardChanged(dailyResult));
            }
        }

        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            // A snapshot: concurrency level is the processor count and capacity the current count,
            // and later changes to ItemsById do not appear in it.
            var result = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);

            // TryAdd cannot fail here, because the keys come from a dictionary and are unique.
            foreach (var item in ItemsById)
                result.TryAdd(item.Key, item.Value);

            return result;
        }

        public void ExecuteAfterLoad()
        { }

        void IShardOwner.AddShard(IShard shard)
        {
            // Any shard that is not a daily result is rejected, and the exception is given its
            // actual type name.
            if (!(shard is ICashFlowScenarioDailyResult item))
                throw new InvalidShardTypeException(shard.GetType().Name, nameof(ICashFlowScenarioDailyResult));

            // Dictionary.Add throws on an id already present, so one shard cannot silently replace
            // another.
            ItemsById.Add(shard.Id, item);
        }
    }
}
