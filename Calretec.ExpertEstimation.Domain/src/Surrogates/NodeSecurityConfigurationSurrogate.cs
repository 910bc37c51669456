// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Surrogates;

using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Extensions;

/// <summary>
/// This is the protobuf-net surrogate for NodeSecurityConfiguration, holding an id, a map from each
/// Guid to a set of Guids, two flags and a version number.
/// </summary>
[ProtoContract]
public class NodeSecurityConfigurationSurrogate
{
    [ProtoMember(1)]
    public Guid Id { get; }

    [ProtoMember(2)]
    public Dictionary<Guid, HashSet<Guid>> GroupPrivileges { get; }

    [ProtoMember(3)]
    public bool IsInherited { get; }

    [ProtoMember(4)]
    public bool IsContainerNode { get; }

    [ProtoMember(5)]
    public int Version { get; }

    /// <summary>
    /// GroupPrivileges has no setter, so this constructor starts it as an empty map for the
    /// serializer to fill.
    /// </summary>
    public NodeSecurityConfigurationSurrogate() => this.GroupPrivileges = new Dictionary<Guid, HashSet<Guid>>();

    public NodeSecurityConfigurationSurrogate(Guid id, Dictionary<Guid, HashSet<Guid>> groupPrivileges, bool isInherited, bool isContainerNode,
        int version)
    {
        this.Id = id;
        this.GroupPrivileges = groupPrivileges;
        this.IsInherited = isInherited;
        this.IsContainerNode = isContainerNode;
        this.Version = version;
    }

    /// <summary>
    /// Toward the wire, a null map becomes an empty dictionary and each null set becomes an empty
    /// set. This means the surrogate holds no null entries. Each set is cast to
    /// HashSet&lt;Guid&gt;.
    /// </summary>
    public static implicit operator NodeSecurityConfigurationSurrogate(NodeSecurityConfiguration value) => value == null
        ? null
        : new NodeSecurityConfigurationSurrogate(
            value.Id,
            value.GroupPrivileges?.ToDictionaryWithCapacity(i => i.Key, i => (HashSet<Guid>)i.Value ?? []) ?? [],
            value.IsInherited,
            value.IsContainerNode,
            value.Version);

    /// <summary>
    /// Back to the entity, the same null-to-empty rule applies, and each set is handed over as
    /// ISet&lt;Guid&gt;.
    /// </summary>
    public static implicit operator NodeSecurityConfiguration(NodeSecurityConfigurationSurrogate value) => value == null
        ? null
        : new NodeSecurityConfiguration(
            value.Id,
            value.GroupPrivileges?.ToDictionaryWithCapacity(i => i.Key, i => (ISet<Guid>)i.Value ?? new HashSet<Guid>())
            ?? [],
            value.IsInherited,
            value.IsContainerNode)
        {
            // The entity constructor does not take a version, so the stored version is applied
            // here after construction.
            Version = value.Version
        };
}
