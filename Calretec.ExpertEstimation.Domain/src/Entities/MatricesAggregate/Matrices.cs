/*
 * Keeps a project's matrices in a dictionary keyed by id and sends every insertion through the
 * explicit AddShard, so only IMatrix instances get in. The add methods first make the requested
 * name unique against the current names, ignoring case, then add the matrix and raise a
 * MatrixAdded fact. Deletion removes whichever requested ids exist and raises one MatrixesDeleted
 * fact for the whole batch. ItemsById is built lazily, with its capacity taken from
 * ShardTypesById, which a persistence constructor can supply instead of loaded matrices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;

/// <summary>
/// Protobuf serialization goes through MatricesSurrogate rather than this class's own members.
/// </summary>
[ProtoContract(Surrogate = typeof(MatricesSurrogate))]
public class Matrices : OneToOneAggregateOfAProject, IMatrices, IShardOwner<IMatrix>, IGetPersisted
{
    public const string DefaultMatrixName = "Matrix";

    /// <summary>
    /// Stays null until ItemsById is first read.
    /// </summary>
    private IDictionary<Guid, IMatrix> _itemsById;

    /// <summary>
    /// Maps shard ids to their serialized types; its count sets the starting capacity of ItemsById.
    /// </summary>
    public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

    public Matrices()
    {
    }

    public Matrices(Guid projectId) : base(projectId)
    {
    }

    /// <summary>
    /// A null sequence leaves the aggregate empty; a repeated matrix id makes Dictionary.Add throw.
    /// </summary>
    public Matrices(Guid projectId, IEnumerable<Matrix> matrices) : base(projectId)
    {
        if (matrices == null)
        {
            return;
        }

        foreach (var matrix in matrices)
        {
            ((IShardOwner)this).AddShard(matrix);
        }
    }

    /// <summary>
    /// A null map keeps the default empty dictionary in place.
    /// </summary>
    public Matrices(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById) : base(projectId)
    {
        if(shardTypesById == null)
        {
            return;
        }

        ShardTypesById = shardTypesById;
    }

    IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
    {
        // The result is a copy, so later adds or deletes do not show in it; it is sized to the
        // current item count.
        var shardsById = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
        foreach (var item in ItemsById)
        {
            shardsById.TryAdd(item.Key, item.Value);
        }

        return shardsById;
    }

    /// <summary>
    /// Rejects any shard that is not an IMatrix; an id that is already present throws from
    /// Dictionary.Add.
    /// </summary>
    void IShardOwner.AddShard(IShard shard)
    {
        if (shard is not IMatrix instance)
        {
            throw new InvalidShardTypeException(shard.GetType().Name, nameof(IMatrix));
        }

        ItemsById.Add(shard.Id, instance);
    }

    [ProtoIgnore]
    public IDictionary<Guid, IMatrix> ItemsById
    {
        get
        {
            return _itemsById ?? (_itemsById = new Dictionary<Guid, IMatrix>(ShardTypesById.Count));
        }
    }

    public void ExecuteAfterLoad()
    {
    }

    public Matrix AddMatrix(Guid projectId)
    {
        // The new matrix gets a unique default name, no description or unit, and a default
        // quantity of 1.0.
        var matrix = new Matrix(GetUniqueName(DefaultMatrixName), null, null, 1.0m);

        ((IShardOwner)this).AddShard(matrix);
        DomainFacts.Raise(new MatrixAdded(projectId, matrix, ItemsById.Count > 0));

        return matrix;
    }

    public Matrix AddMatrix(Guid projectId, string name, string description, string unit, decimal defaultQuantity)
    {
        name = GetUniqueName(name);
        var matrix = new Matrix(name, description, unit, defaultQuantity);
        AppendMatrix(projectId, matrix);

        return matrix;
    }
    
    /// <summary>
    /// Keeps the caller's matrixId, so re-inserting an id that is still present throws from
    /// AddShard; only the name may change.
    /// </summary>
    public Matrix ReInsertMatrix(Guid projectId, string name, string description, string unit, decimal defaultQuantity, Guid matrixId)
    {
        name = GetUniqueName(name);

        var matrix = new Matrix(matrixId, name, description, unit, defaultQuantity);

        AppendMatrix(projectId, matrix);

        return matrix;
    }

    public void ChangeMatrixName(Guid projectId, Guid matrixId, string toName)
    {
        // This check compares names exactly and is case-sensitive, unlike GetUniqueName. The
        // matrix being renamed is in the set, so renaming it to its current name also throws.
        if (ItemsById.Values.Any(m => m.Name == toName))
        {
            throw new MatrixNameMustBeUniqueException(toName);
        }

        // An unknown id changes nothing and raises no fact.
        if (ItemsById.TryGetValue(matrixId, out var matrix))
        {
            matrix.SetName(projectId, toName);
            DomainFacts.Raise(new ShardChanged(matrix));
        }
    }

    public IMatrix[] DeleteMatrix(Guid projectId, Guid[] matrixIds)
    {
        List<IMatrix> deletedMatrixes = new List<IMatrix>();
        
        // Unknown ids are skipped, and a repeated id is removed only once: for ids [a, x, a] where
        // x is unknown, the method returns [a].
        foreach(var id in matrixIds)
        {
            if (ItemsById.TryGetValue(id, out var matrix))
            {
                ItemsById.Remove(id);
                deletedMatrixes.Add(matrix);
            }
        }

        if (!deletedMatrixes.Any())
        {
            return Array.Empty<IMatrix>();
        }

        // The flag tells listeners whether any matrices remain after the removal.
        DomainFacts.Raise(new MatrixesDeleted(projectId, deletedMatrixes.ToArray(), ItemsById.Count > 0));

        return deletedMatrixes.ToArray();
    }

    private string GetUniqueName(string name)
    {
        // Current names are compared with CurrentCultureIgnoreCase, and " ({0})" is passed as the
        // suffix pattern used to tell duplicates apart.
        return name.ToUniqueString(
            ItemsById.Values.Select(m => m.Name),
            StringComparison.CurrentCultureIgnoreCase,
            " ({0})");
    }

    private void AppendMatrix(Guid projectId, Matrix matrix)
    {
        ((IShardOwner)this).AddShard(matrix);
        DomainFacts.Raise(new MatrixAdded(projectId, matrix, ItemsById.Count > 0));
    }
}
