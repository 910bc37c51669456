using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities;

/// <summary>
/// Identifies a stored document by its type and id; two keys are equal when both match, so it
/// can key the aggregate cache and the unit of work's shard and delete lists.
/// </summary>
public sealed class AggregateKey : IEquatable<AggregateKey>
{
    public AggregateKey(Type type, Guid id)
    {
        Type = type ?? throw new ArgumentNullException(nameof(type));
        Id = id;
    }

    /// <summary>
    /// Keys the document by its runtime type, not the declared one.
    /// </summary>
    public AggregateKey(IIdentifiable document)
        : this(document.GetType(), document.Id)
    {
    }

    public Type Type { get; }

    public Guid Id { get; }

    public bool Equals(AggregateKey other) => other is not null && other.Type == Type && other.Id == Id;

    public override bool Equals(object obj) => Equals(obj as AggregateKey);

    public override int GetHashCode()
    {
        unchecked
        {
            return (Type.GetHashCode() * 397) ^ Id.GetHashCode();
        }
    }

    public override string ToString() => $"{Type.Name}/{Id}";
}
