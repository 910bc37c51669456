/*
 * Copies an aggregate by cloning the aggregate itself and then filling the clone's shard
 * dictionary. For shard owners, a shard is cloned from the source if it is dirty, or if no
 * original or dirty set is given; otherwise the entry is taken as is from the original's
 * dictionary. Afterwards the clone's shard type map is rebuilt from its shards and its after-load
 * hook runs.
 */
namespace Calretec.ExpertEstimation.Domain.Repositories
{
    using Extensions;
    using Interfaces;
    using Calretec.ExpertEstimation.Extensions;
    using Serilog;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Utils;
    using Calretec.ExpertEstimation.Interfaces;

    public static class AggregateCloner
    {
        public static TAggregate CloneAggregate<TAggregate>(TAggregate source, TAggregate original, ICollection<Guid> dirtyShardIds) where TAggregate : Entities.Aggregate
        {
            Log.Debug("[AC] [Source: {SourceAggregateId}/{SourceAggregateType}, Original: {OriginalAggregateId}/{OriginalAggregateType}] - CloneAggregate - Start", source?.Id.ToString() ?? "Null", typeof(TAggregate).Name, original?.Id.ToString() ?? "Null", typeof(TAggregate).Name);

            var clone = source.Clone();
            CloneShardsOnto(source, clone, original, dirtyShardIds);

            Log.Debug("[AC] [Source: {SourceAggregateId}/{SourceAggregateType}, Original: {OriginalAggregateId}/{OriginalAggregateType}] - CloneAggregate - End", source?.Id.ToString() ?? "Null", typeof(TAggregate).Name, original?.Id.ToString() ?? "Null", typeof(TAggregate).Name);
            return clone;
        }

        private static void CloneShardsOnto<TAggregate>(TAggregate source, TAggregate clone, TAggregate original, ICollection<Guid> dirtyShardIds) where TAggregate : Entities.Aggregate
        {
            // If either object is not a shard owner, the clone is returned exactly as Clone
            // produced it, with no shard handling.
            if (!(source is IShardOwner shardOwnerSource) || !(clone is IShardOwner shardOwnerClone))
                return;

            var sourceShardsById = shardOwnerSource.GetConcurrentDictionaryOfShardsById();
            var originalShardsById = (original is IShardOwner shardOwnerOriginal) ? shardOwnerOriginal.GetConcurrentDictionaryOfShardsById() : null;

            // With dirty set {A} and source shards A and B, A is cloned from the source and B
            // comes from the original; a null dirty set clones both.
            sourceShardsById.Keys.ExecuteAsParallelForEachWithResult(shardId =>
                (originalShardsById == null || dirtyShardIds == null || dirtyShardIds.Contains(shardId))
                    ? sourceShardsById[shardId].Clone()
                    : originalShardsById[shardId]).ForEach(shardOwnerClone.AddShard);

            ResetShardIds(clone);
            shardOwnerClone.ExecuteAfterLoad();
        }

        private static void ResetShardIds<TAggregate>(TAggregate aggregate)
        {
            if (aggregate is IShardOwner shardOwner)
            {
                var shards = shardOwner.GetConcurrentDictionaryOfShardsById();
                var types = shardOwner.ShardTypesById;
                // Clearing first ensures the map ends up with exactly one type entry per shard now
                // in the dictionary.
                types.Clear();
                foreach (var shard in shards)
                {
                    types[shard.Key] = new Serialization.SerializableType(shard.Value.GetType());
                }
            }
        }
    }
}
