/*
 * Usage totals for reports, kept in three maps: quantity per resource Guid, total per ResourceType
 * and quantity per unit string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Resources;

[DataContract]
[ProtoContract]
public class ResourceUsagesForReportsDto
{
    [ProtoMember(1)]
    [DataMember]
    public Dictionary<Guid, decimal> ResourceQuantities { get; set; } = new();

    /// <summary>
    /// Allows null totals, the same shape as BaseResourceTypeTotals on ResourceForReportDto.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new();

    [ProtoMember(3)]
    [DataMember]
    public Dictionary<string, decimal> UnitQuantities { get; set; } = new();
}
