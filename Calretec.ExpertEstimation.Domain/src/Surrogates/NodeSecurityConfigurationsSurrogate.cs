// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Surrogates;

using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

/// <summary>
/// This is the protobuf-net surrogate for NodeSecurityConfigurations: an id, a map from Guid to a
/// serializable type description, a version and a schema version.
/// </summary>
[ProtoContract]
public class NodeSecurityConfigurationsSurrogate
{
    [ProtoMember(1)]
    public Guid Id { get; }

    /// <summary>
    /// Each value travels as a SerializableTypeSurrogate, so the map is rebuilt entry by entry in
    /// both directions.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

    [ProtoMember(3)]
    public int Version { get; }

    [ProtoMember(4)]
    public int SchemaVersion { get; }

    /// <summary>
    /// This gives the get-only map an empty dictionary for the serializer to fill.
    /// </summary>
    public NodeSecurityConfigurationsSurrogate() => this.ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();

    public NodeSecurityConfigurationsSurrogate(Guid id, Dictionary<Guid, SerializableTypeSurrogate> shardTypesById, int version,
        int schemaVersion)
    {
        this.Id = id;
        this.ShardTypesById = shardTypesById;
        this.Version = version;
        this.SchemaVersion = schemaVersion;
    }

    /// <summary>
    /// Keys are copied as they stand. Each value is converted through SerializableTypeSurrogate's
    /// conversion into a new dictionary.
    /// </summary>
    public static implicit operator NodeSecurityConfigurationsSurrogate(NodeSecurityConfigurations value) => value == null
        ? null
        : new NodeSecurityConfigurationsSurrogate(
            value.Id,
            value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
            value.Version,
            value.SchemaVersion);

    /// <summary>
    /// The entity constructor takes the schema version but not the version. Version is therefore
    /// assigned in the initializer once the object exists.
    /// </summary>
    public static implicit operator NodeSecurityConfigurations(NodeSecurityConfigurationsSurrogate value) => value == null
        ? null
        : new NodeSecurityConfigurations(
            value.Id,
            value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value),
            value.SchemaVersion)
        {
            Version = value.Version
        };
}
