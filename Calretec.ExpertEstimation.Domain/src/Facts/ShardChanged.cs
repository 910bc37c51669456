/*
 * Fact naming a changed shard by its id and runtime type; the second constructor reads both from
 * the shard instance, so that shard cannot be null.
 */
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Facts;

using System;
using Interfaces;

public class ShardChanged : IFact
{
    public ShardChanged(Guid shardId, Type shardType)
    {
        ShardId = shardId;
        ShardType = shardType;
    }

    public ShardChanged(IShard shard)
    {
        ShardId = shard.Id;
        // GetType gives the concrete runtime type, not IShard.
        ShardType = shard.GetType();
    }

    public Guid ShardId { get; private set; }

    public Type ShardType { get; private set; }
}
