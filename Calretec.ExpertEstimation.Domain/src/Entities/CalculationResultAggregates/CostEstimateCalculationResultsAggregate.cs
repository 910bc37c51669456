/*
 * Base for aggregates that hold a project's cost-estimate calculation results as shards keyed by
 * Id. ShardTypesById is the serialized map of shard types, while ItemsById holds the result
 * objects in memory and is created on first use. Results enter through AddCostEstimateResult,
 * which rejects an Id present in either map, adds through the IShardOwner.AddShard type check and
 * raises a ShardChanged fact; removal raises the same fact.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates
{
    public abstract class CostEstimateCalculationResultsAggregate: CalculatedAggregateWithinAProject, ICostEstimateCalculationResultsAggregate
    {
        private IDictionary<Guid, ICostEstimateCalculationResult> _itemsById;

        public IDictionary<Guid, SerializableType> ShardTypesById { get; } =
            new Dictionary<Guid, SerializableType>();

        protected CostEstimateCalculationResultsAggregate()
        {
        }

        protected CostEstimateCalculationResultsAggregate(
            Guid projectId) : base(projectId)
        {
        }

        [JsonConstructor]
        protected CostEstimateCalculationResultsAggregate(
            Guid projectId,
            IDictionary<Guid, SerializableType> shardTypesById,
            DateTimeOffset? lastCalculated) : base(
            projectId,
            lastCalculated
        )
        {
            ShardTypesById = shardTypesById;
        }

        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            // Returns a new concurrent dictionary filled from ItemsById, with the concurrency
            // level set to the processor count and the capacity to the current item count; later
            // changes to ItemsById do not show in it.
            var newDictionary = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
            foreach (var item in ItemsById)
            {
                newDictionary.TryAdd(item.Key, item.Value);
            }

            return newDictionary;
        }

        void IShardOwner.AddShard(IShard shard)
        {
            // Only ICostEstimateCalculationResult shards are accepted; any other type throws, and
            // Dictionary.Add throws if the Id is already present.
            if (!(shard is ICostEstimateCalculationResult costEstimateCalculationResultResult))
            {
                throw new Exception($"{shard.GetType()} is not {typeof(ICostEstimateCalculationResult)}");
            }

            ItemsById.Add(shard.Id, costEstimateCalculationResultResult);
        }

        [ProtoIgnore]
        public IDictionary<Guid, ICostEstimateCalculationResult> ItemsById => _itemsById ??=
            new Dictionary<Guid, ICostEstimateCalculationResult>(ShardTypesById.Count);

        public Guid AddCostEstimateResult(ICostEstimateCalculationResult result)
        {
            if (result == null)
            {
                throw new NullReferenceException($"the parameter '{nameof(result)}' cannot be null");
            }

            // Checks both maps, so an Id known only from the serialized type map still counts as
            // taken.
            if (ShardTypesById.ContainsKey(result.Id) || ItemsById.ContainsKey(result.Id))
            {
                throw new ExpertEstimationException("An estimate with the same Id has already been added.");
            }

            ((IShardOwner)this).AddShard(result);
            DomainFacts.Raise(new Facts.ShardChanged(result.Id, result.GetType()));
            return result.Id;
        }

        public ICostEstimateCalculationResult RemoveCostEstimateResult(Guid costEstimateResultId)
        {
            // An unknown Id returns null and raises no fact.
            if (!ItemsById.TryGetValue(costEstimateResultId, out var estimateResult))
            {
                return null;
            }

            // Only ItemsById is changed; ShardTypesById keeps any entry it has for this Id.
            ItemsById.Remove(costEstimateResultId);

            DomainFacts.Raise(new Facts.ShardChanged(estimateResult.Id, estimateResult.GetType()));
            return estimateResult;
        }

        public void ExecuteAfterLoad()
        {

        }
    }
}
