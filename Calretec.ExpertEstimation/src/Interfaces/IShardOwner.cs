namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Serialization;

    /// <summary>
    /// Shard owner interface.
    /// </summary>
    public interface IShardOwner
    {
        /// <summary>
        /// Executes after shards are loaded.
        /// </summary>
        void ExecuteAfterLoad();

        /// <summary>
        /// Gets a table of unique entity types which are referenced by id.
        /// </summary>
        IDictionary<Guid, SerializableType> ShardTypesById { get; }

        /// <summary>
        /// Gets the read only dictionary of associated shards as an id to shard interface look up.
        /// </summary>
        /// <returns>The collection of <see cref="IShard"/>.</returns>
        IReadOnlyDictionary<Guid, IShard> GetConcurrentDictionaryOfShardsById();

        /// <summary>
        /// Adds the <see cref="IShard"/>.
        /// </summary>
        /// <param name="shard">The <see cref="IShard"/> to be added.</param>
        void AddShard(IShard shard);
    }

    /// <summary>
    /// Shard owner interface of type T that inherits from <see cref="IShardOwner"/>.
    /// </summary>
    public interface IShardOwner<T> : IShardOwner where T : IShard
    {
        /// <summary>
        /// Gets the collection of shards.
        /// </summary>
        IDictionary<Guid, T> ItemsById { get; }
    }
}
