using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates;

[ProtoContract]
public class ResourceUsageSurrogate {
    /// <summary>
    /// Private members are still written, because protobuf-net reads the ProtoMember attribute and
    /// not the access level.
    /// </summary>
    [ProtoMember(1)]
    private Dictionary<Guid, decimal> ResourceQuantities { get; set; }

    [ProtoMember(2)]
    private Dictionary<string, decimal> UnitQuantities { get; set; }

    /// <summary>
    /// Used when reading, so both maps start empty instead of null.
    /// </summary>
    public ResourceUsageSurrogate() {
        ResourceQuantities = new Dictionary<Guid, decimal>();
        UnitQuantities = new Dictionary<string, decimal>();
    }

    public ResourceUsageSurrogate(Dictionary<Guid, decimal> resourceQuantities, Dictionary<string, decimal> unitQuantities) {
        this.ResourceQuantities = resourceQuantities;
        this.UnitQuantities = unitQuantities;
    }

    /// <summary>
    /// Converts a <see cref="ResourceUsage"/> to <see cref="ResourceUsageSurrogate"/>
    /// </summary>
    /// <param name="value">A <see cref="ResourceUsage"/> to convert</param>
    /// <returns><see cref="ResourceUsageSurrogate"/></returns>
    public static implicit operator ResourceUsageSurrogate(ResourceUsage value) {
        if (value != null) {
            // The dictionaries are shared, not copied.
            return new ResourceUsageSurrogate(value.ResourceQuantities, value.UnitQuantities);
        }
        return null;
    }

    /// <summary>
    /// Converts a <see cref="ResourceUsageSurrogate"/> to <see cref="ResourceUsage"/>
    /// </summary>
    /// <param name="value">A <see cref="ResourceUsageSurrogate"/> to convert</param>
    /// <returns><see cref="ResourceUsage"/></returns>
    public static implicit operator ResourceUsage(ResourceUsageSurrogate value) {
        if (value != null) {
            // The stored dictionaries are passed on directly, so the result and the surrogate
            // share them.
            return new ResourceUsage(value.ResourceQuantities, value.UnitQuantities);
        }
        return null;
    }
}
