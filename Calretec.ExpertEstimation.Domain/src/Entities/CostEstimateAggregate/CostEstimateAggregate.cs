/*
 * Keeps a project's cost estimates as shards keyed by id. AddCostEstimate rejects null and already
 * known ids, stores the estimate through the IShardOwner AddShard path and raises ShardChanged,
 * then the subclass's created fact. RemoveCostEstimate takes an estimate out of the loaded map and
 * raises ShardChanged with the removed fact. Shard consumers read the loaded estimates through a
 * concurrent snapshot.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    /// <summary>
    /// Holds the cost estimates of one schedule of a project, each stored as its own shard; the
    /// direct and overhead aggregates raise their own facts when an estimate is added or removed.
    /// </summary>
    public abstract class CostEstimateAggregate : OneToOneAggregateOfAProject, ICostEstimateAggregate
    {
        private IDictionary<Guid, IUpdatableCostEstimate> _itemsById;

        protected CostEstimateAggregate()
        {
        }

        protected CostEstimateAggregate(Guid projectId) : base(projectId)
        {
        }

        protected CostEstimateAggregate(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById) : base(projectId)
        {
            // A null map from the caller becomes an empty one, replacing the initializer's
            // dictionary.
            ShardTypesById = shardTypesById ?? new Dictionary<Guid, SerializableType>();
        }

        public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

        /// <summary>
        /// Built on first access, sized to ShardTypesById.Count as a starting capacity; ProtoIgnore
        /// keeps the loaded estimates out of protobuf serialization of the aggregate.
        /// </summary>
        [ProtoIgnore]
        public IDictionary<Guid, IUpdatableCostEstimate> ItemsById => _itemsById ??=
            new Dictionary<Guid, IUpdatableCostEstimate>(ShardTypesById.Count);

        /// <summary>
        /// Rejects an estimate whose id is already known, whether or not it is loaded.
        /// </summary>
        public Guid AddCostEstimate(CostEstimate estimate)
        {
            if (estimate == null)
            {
                throw new ArgumentNullException(nameof(estimate));
            }

            if (ShardTypesById.ContainsKey(estimate.Id) || ItemsById.ContainsKey(estimate.Id))
            {
                throw new ExpertEstimationException($"A cost estimate with the id {estimate.Id} has already been added.");
            }

            ((IShardOwner)this).AddShard(estimate);
            // Facts are raised only once the estimate is in ItemsById: ShardChanged first,
            // carrying the estimate's runtime type, then the subclass-specific created fact.
            DomainFacts.Raise(new ShardChanged(estimate.Id, estimate.GetType()));
            RaiseCostEstimateCreatedFact(estimate.Id);
            return estimate.Id;
        }

        /// <summary>
        /// Null, with no fact raised, when no estimate has the id.
        /// </summary>
        public IUpdatableCostEstimate RemoveCostEstimate(Guid costEstimateId)
        {
            // Only loaded estimates are looked up, so an id known solely through ShardTypesById
            // returns null; removal also leaves any ShardTypesById entry in place.
            if (!ItemsById.TryGetValue(costEstimateId, out var estimate))
            {
                return null;
            }

            ItemsById.Remove(costEstimateId);
            DomainFacts.Raise(new ShardChanged(estimate.Id, estimate.GetType()));
            RaiseCostEstimateRemovedFact(costEstimateId);
            return estimate;
        }

        protected abstract void RaiseCostEstimateCreatedFact(Guid estimateId);

        protected abstract void RaiseCostEstimateRemovedFact(Guid estimateId);

        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            // A fresh copy with concurrency level set to the processor count; estimates added or
            // removed afterwards do not appear in it.
            var result = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
            foreach (var item in ItemsById)
            {
                result.TryAdd(item.Key, (IShard)item.Value);
            }

            return result;
        }

        void IShardOwner.AddShard(IShard shard)
        {
            // Rejects any shard not implementing IUpdatableCostEstimate, naming its actual type in
            // the exception.
            if (!(shard is IUpdatableCostEstimate estimate))
            {
                throw new InvalidShardTypeException(shard.GetType().Name, nameof(IUpdatableCostEstimate));
            }

            // Dictionary.Add throws on a duplicate id; AddCostEstimate checks beforehand, but a
            // direct IShardOwner call gets only this check.
            ItemsById.Add(shard.Id, estimate);
        }

        public void ExecuteAfterLoad()
        {
        }
    }
}
