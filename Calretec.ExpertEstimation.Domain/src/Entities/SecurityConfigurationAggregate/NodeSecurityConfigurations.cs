/*
 * Aggregate that keeps one NodeSecurityConfiguration per node as shards, in a dictionary keyed by
 * each configuration's Id, under a fixed aggregate identity. The dictionary is created lazily on
 * first access, sized from ShardTypesById. It is filled either by the JSON constructor or through
 * IShardOwner.AddShard, which the public add path also uses. AddOrUpdateConfiguration and
 * RemoveConfiguration raise a ShardChanged fact naming the affected configuration. Readers get
 * copies: SecurityConfigurations returns a new list and the shard view returns a new concurrent
 * dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(NodeSecurityConfigurationsSurrogate))]
    public class NodeSecurityConfigurations : Aggregate, INodeSecurityConfigurations, ISystemAggregate, IGetPersisted,
        IShardOwner<NodeSecurityConfiguration>, IShardOwner
    {
        internal static readonly Guid KnownId = Guid.Parse("79B75DC4-F683-4B50-A2A6-8B737B3176B3");

        /// <summary>
        /// Name of the export file the system aggregate export writes for this aggregate
        /// (type name + ".adf"); the server's node security import reads it back.
        /// </summary>
        public const string FileName = nameof(NodeSecurityConfigurations);
        public const string FileNameExtension = ".adf";

        private IDictionary<Guid, NodeSecurityConfiguration> _itemsById;

        public IDictionary<Guid, SerializableType> ShardTypesById { get; } =
            new Dictionary<Guid, SerializableType>();

        public NodeSecurityConfigurations()
        {
            Id = KnownId;
            SchemaVersion = 1;
        }

        public NodeSecurityConfigurations(
            Guid id,
            IDictionary<Guid, SerializableType> shardTypesById,
            int schemaVersion = 1)
        {
            Id = id;

            // A null shardTypesById leaves the empty dictionary from the property initializer in
            // place, so ShardTypesById is not null after construction.
            if (shardTypesById != null)
            {
                ShardTypesById = shardTypesById;
            }

            SchemaVersion = schemaVersion;
        }

        [JsonConstructor]
        public NodeSecurityConfigurations(
            Guid id,
            IEnumerable<NodeSecurityConfiguration> securityConfigurations,
            int schemaVersion = 1)
        {
            Id = id;

            // Dictionary.Add throws on a repeated Id, so two configurations for the same node make
            // construction fail instead of one replacing the other.
            foreach (NodeSecurityConfiguration securityConfiguration in securityConfigurations)
            {
                ItemsById.Add(securityConfiguration.Id, securityConfiguration);
            }

            SchemaVersion = schemaVersion;
        }

        [ProtoIgnore]
        public IEnumerable<NodeSecurityConfiguration> SecurityConfigurations => ItemsById.Values.ToList();

        public int SchemaVersion { get; set; }

        /// <summary>
        /// Builds a snapshot with the processor count as concurrency level and the current item
        /// count as capacity. The shard objects are shared, but later additions to or removals from
        /// ItemsById are not reflected.
        /// </summary>
        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            var result = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);

            foreach (KeyValuePair<Guid, NodeSecurityConfiguration> item in ItemsById)
            {
                result.TryAdd(item.Key, item.Value);
            }

            return result;
        }

        void IShardOwner.AddShard(IShard shard)
        {
            // Any shard that is not a NodeSecurityConfiguration is rejected with its actual type
            // name. An accepted shard whose Id is already present makes Dictionary.Add throw.
            if (!(shard is NodeSecurityConfiguration value))
            {
                throw new InvalidShardTypeException(shard.GetType().Name, nameof(NodeSecurityConfiguration));
            }

            ItemsById.Add(((IIdentifiable) shard).Id, value);
        }

        public void AddOrUpdateConfiguration(NodeSecurityConfiguration newConfiguration)
        {
            // An existing entry is updated in place, so the instance already stored stays in the
            // dictionary and takes the new values. ShardChanged is then raised with the passed-in
            // object in either case.
            if (ItemsById.TryGetValue(newConfiguration.Id, out var configuration))
            {
                configuration.UpdateNodeConfiguration(newConfiguration);
            }
            else
            {
                ((IShardOwner) this).AddShard(newConfiguration);
            }

            DomainFacts.Raise(new ShardChanged(newConfiguration));
        }

        public void ExecuteAfterLoad()
        {
        }

        public void RemoveConfiguration(Guid id)
        {
            // Removing an unknown id does nothing and raises no fact.
            if (ItemsById.TryGetValue(id, out var shard))
            {
                ItemsById.Remove(id);

                DomainFacts.Raise(new ShardChanged(shard));
            }
        }

        [ProtoIgnore]
        [JsonIgnore]
        public IDictionary<Guid, NodeSecurityConfiguration> ItemsById =>
            _itemsById ?? (_itemsById = new Dictionary<Guid, NodeSecurityConfiguration>(ShardTypesById.Count));
    }
}
