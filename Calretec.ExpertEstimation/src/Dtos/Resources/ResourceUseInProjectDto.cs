/*
 * Per-resource project totals: usage, value, escalation, value including escalation, and totals
 * split by resource type. Each figure is nullable, so "no value" differs from zero.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[Serializable]
[ProtoContract]
[DataContract]
public class ResourceUseInProjectDto
{
    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public decimal? UseInProject { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public decimal? ValueInProject { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public decimal? EscalationValue { get; set; }

    [ProtoMember(5)]
    [DataMember]
    public decimal? ValueInProjectIncEscalation { get; set; }

    /// <summary>
    /// Keyed by ResourceType. With OverwriteList, a decoded map replaces the empty default instead
    /// of merging into it.
    /// </summary>
    [ProtoMember(6, OverwriteList = true)]
    [DataMember]
    public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new();
}
