/*
 * Aggregate holding one calculation result per resource in a project, keyed by the result's id.
 * Results enter only through IShardOwner.AddShard, which rejects anything that is not an
 * IResourceCalculationResult. Because it uses Dictionary.Add, a duplicate id throws. ItemsById is
 * created lazily and sized from ShardTypesById, the id-to-type map a loading constructor receives.
 * SetResults replaces the whole set without raising facts. RemoveResourceResults raises a
 * ShardChanged fact per removed item and then one ResourceResultsRemoved fact for the batch.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceScheduleCalculationResultsSurrogate))]
    public class ResourceScheduleCalculationResults : CalculatedAggregateWithinAProject, IResourceScheduleCalculationResults
    {
        /// <summary>
        /// Get-only, so besides the initial empty map it can be swapped only in a constructor.
        /// </summary>
        public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();
        /// <summary>
        /// Backing field for ItemsById; stays null until that property is first read.
        /// </summary>
        private IDictionary<Guid, IResourceCalculationResult> _itemsById;

        public ResourceScheduleCalculationResults() { }

        public ResourceScheduleCalculationResults(Guid projectId)
            : base(projectId)
        { }

        /// <summary>
        /// A null list leaves the aggregate empty. Two results sharing an id make AddShard throw
        /// during construction.
        /// </summary>
        public ResourceScheduleCalculationResults(Guid projectId, DateTimeOffset? lastCalculated, List<IResourceCalculationResult> resourceResults)
            : base(projectId, lastCalculated)
        {
            if (resourceResults == null)
            {
                return;
            }

            foreach (var shard in resourceResults)
            {
                ((IShardOwner)this).AddShard(shard);
            }
        }

        public void ExecuteAfterLoad()
        {
        }

        /// <summary>
        /// A null map keeps the empty default from the property initializer, so ShardTypesById is
        /// never null.
        /// </summary>
        public ResourceScheduleCalculationResults(Guid projectId, DateTimeOffset? lastCalculated, IDictionary<Guid, SerializableType> shardTypesById)
            : base(projectId, lastCalculated)
        {
            if (shardTypesById == null)
            {
                return;
            }

            ShardTypesById = shardTypesById;
        }

        /// <summary>
        /// Items added before a duplicate id in newResults stay in place when Dictionary.Add
        /// throws, because the clear has already happened.
        /// </summary>
        public void SetResults(IEnumerable<IResourceCalculationResult> newResults)
        {
            ItemsById.Clear(); // Clear existing results so calculated result ids do not have to match
            foreach (var result in newResults)
            {
                ((IShardOwner)this).AddShard(result);
            }
        }

        /// <summary>
        /// Ids not present are skipped. For ids {A, X} with only A held, A is removed,
        /// ShardChanged(A) is raised, and then ResourceResultsRemoved carries [A]. If nothing
        /// matched, the batch fact is not raised.
        /// </summary>
        public void RemoveResourceResults(IEnumerable<Guid> resultIdsToRemove)
        {
            var resultsActuallyRemoved = new List<IResourceCalculationResult>();
            foreach (var resultIdToRemove in resultIdsToRemove)
            {
                if (ItemsById.TryGetValue(resultIdToRemove, out var resourceCalculationResult))
                {
                    resultsActuallyRemoved.Add(resourceCalculationResult);

                    ItemsById.Remove(resultIdToRemove);
                    DomainFacts.Raise(new ShardChanged(resourceCalculationResult));
                }
            }

            // Avoids raising a batch fact with an empty list when none of the requested ids
            // existed.
            if (!resultsActuallyRemoved.Any())
            {
                return;
            }

            DomainFacts.Raise(new ResourceResultsRemoved(Id, resultsActuallyRemoved));
        }

        /// <summary>
        /// Copies the current entries into a new ConcurrentDictionary, using the processor count as
        /// concurrency level and the item count as initial capacity. Later changes to ItemsById are
        /// not reflected in the returned copy.
        /// </summary>
        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            var concurrentDictionary = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
            foreach (var kvp in ItemsById)
            {
                concurrentDictionary.TryAdd(kvp.Key, kvp.Value);
            }

            return concurrentDictionary;
        }

        /// <summary>
        /// Excluded from protobuf because the surrogate handles persistence. Capacity comes from
        /// ShardTypesById so a loaded aggregate's map is presized for the shards it expects.
        /// </summary>
        [ProtoIgnore]
        public IDictionary<Guid, IResourceCalculationResult> ItemsById => _itemsById ??
                                                                           (_itemsById =
                                                                               new Dictionary<Guid,
                                                                                   IResourceCalculationResult>(ShardTypesById.Count));

        /// <summary>
        /// Keys by shard.Id. Non-result shards raise InvalidShardTypeException naming the actual
        /// type, and a repeated id makes Dictionary.Add throw.
        /// </summary>
        void IShardOwner.AddShard(IShard shard)
        {
            if (!(shard is IResourceCalculationResult resourceCalculationResult))
            {
                throw new InvalidShardTypeException(shard.GetType().Name, nameof(IResourceCalculationResult));
            }

            ItemsById.Add(shard.Id, resourceCalculationResult);
        }
    }
}
