/*
 * Holds a project's matrix calculation results keyed by id, together with the last-calculated time
 * kept by the base class. Every insertion goes through the explicit AddShard, which accepts only
 * MatrixCalculationResult. SetResult adds or replaces a result and raises ShardChanged.
 * RemoveResult drops a result by matrix name without raising a fact. DeleteMatrixResults removes
 * results in a batch and raises one MatrixResultsDeleted fact. ItemsById is built lazily, with its
 * capacity taken from ShardTypesById.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using System.Collections.Concurrent;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;

/// <summary>
/// Protobuf serialization goes through MatricesCalculationResultsSurrogate.
/// </summary>
[ProtoContract(Surrogate = typeof(MatricesCalculationResultsSurrogate))]
public class MatricesCalculationResults : CalculatedAggregateWithinAProject, IMatrixCalculationResults, IShardOwner<MatrixCalculationResult>, IGetPersisted
{
    private IDictionary<Guid, MatrixCalculationResult> _itemsById;

    public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

    public MatricesCalculationResults()
    {
    }
    public MatricesCalculationResults(Guid projectId) : base(projectId)
    {
    }

    /// <summary>
    /// A null results sequence leaves the aggregate empty; a repeated result id makes
    /// Dictionary.Add throw.
    /// </summary>
    public MatricesCalculationResults(
        Guid projectId,
        DateTimeOffset? lastCalculated,
        IEnumerable<MatrixCalculationResult> results) : base(projectId, lastCalculated)
    {
        if(results == null)
        {
            return;
        }

        foreach (var result in results)
        {
            ((IShardOwner)this).AddShard(result);
        }
    }

    public MatricesCalculationResults(
        Guid projectId,
        DateTimeOffset? lastCalculated,
        IDictionary<Guid, SerializableType> shardTypesById) : base(projectId, lastCalculated)
    {
        if (shardTypesById == null)
        {
            return;
        }

        ShardTypesById = shardTypesById;
    }

    IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
    {
        // The returned dictionary is a copy taken now, so later changes to ItemsById do not show
        // in it.
        var shardsById = new ConcurrentDictionary<Guid, IShard>(
            Environment.ProcessorCount,
            ItemsById.Count);
        foreach (var item in ItemsById)
        {
            shardsById.TryAdd(item.Key, item.Value);
        }

        return shardsById;
    }

    void IShardOwner.AddShard(IShard shard)
    {
        if (shard is not MatrixCalculationResult instance)
        {
            throw new InvalidShardTypeException(shard.GetType().Name, nameof(MatrixCalculationResult));
        }

        ItemsById.Add(shard.Id, instance);
    }

    [ProtoIgnore]
    public IDictionary<Guid, MatrixCalculationResult> ItemsById
    {
        get
        {
            // The dictionary is created on first access and sized to the number of known shard
            // types.
            return _itemsById ?? (_itemsById = new Dictionary<Guid, MatrixCalculationResult>(ShardTypesById.Count));
        }
    }

    public void ExecuteAfterLoad()
    {
    }

    public void SetResult(MatrixCalculationResult result)
    {
        if (result == null)
        {
            return;
        }

        // The indexer overwrites any result with the same id, so calling this again replaces the
        // result instead of throwing; a null result is ignored.
        ItemsById[result.Id] = result;
        DomainFacts.Raise(new ShardChanged(result));
    }

    public bool RemoveResult(string matrixName)
    {
        // SingleOrDefault throws if two results share the name; no match returns false, and no
        // fact is raised either way.
        var result = ItemsById.Values.SingleOrDefault(result => result.MatrixName == matrixName);

        return result is not null && ItemsById.Remove(result.Id);
    }
    /// <summary>
    /// Looks results up by the given matrix ids, so it finds only results stored under the same id
    /// as their matrix. Unknown ids are skipped, repeated ids are removed once, and no fact is
    /// raised when nothing was removed.
    /// </summary>
    public MatrixCalculationResult[] DeleteMatrixResults(Guid projectId, Guid[] matrixIds)
    {
        var deletedMatrixResults = new List<MatrixCalculationResult>();

        foreach (var matrixId in matrixIds)
        {
            if (ItemsById.TryGetValue(matrixId, out var matrixResult))
            {
                ItemsById.Remove(matrixId);
                deletedMatrixResults.Add(matrixResult);
            }
        }

        if (!deletedMatrixResults.Any())
        {
            return Array.Empty<MatrixCalculationResult>();
        }

        DomainFacts.Raise(new MatrixResultsDeleted(projectId, deletedMatrixResults.ToArray(), ItemsById.Count > 0));

        return deletedMatrixResults.ToArray();
    }
}
