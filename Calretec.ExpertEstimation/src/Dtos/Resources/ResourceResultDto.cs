/*
 * Calculated figures for one resource: rate, calculation result, usage, last rate change, cost
 * estimate line summaries and carbon factor usage. ForGroupResource builds one from a calculation
 * result, and the contract declares BaseResourceResultDto as a subtype.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Dtos.Resources;

/// <summary>
/// ProtoInclude registers BaseResourceResultDto under tag 10000, so protobuf-net can write and
/// rebuild the subtype through this base type. That tag must not clash with any member tag here.
/// </summary>
[Serializable]
[ProtoContract]
[DataContract]
[ProtoInclude(10000, typeof(BaseResourceResultDto))]
public class ResourceResultDto
{
    /// <summary>
    /// The member tags start at 1001 and must stay unchanged, or data serialized earlier will no
    /// longer decode.
    /// </summary>
    [ProtoMember(1001)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(1002)]
    [DataMember]
    public string Name { get; set; }

    [ProtoMember(1003)]
    [DataMember]
    public decimal CalculatedRate { get; set; }

    [ProtoMember(1004)]
    [DataMember]
    public decimal? ResourceCalculationResult { get; set; }

    [ProtoMember(1005)]
    [DataMember]
    public ResourceUsage ResourceUsage { get; set; }

    [ProtoMember(1006)]
    [DataMember]
    public DateTimeOffset? RateLastChanged { get; set; }

    /// <summary>
    /// OverwriteList on this list and on the dictionary below makes decoded data replace the empty
    /// defaults.
    /// </summary>
    [ProtoMember(1007, OverwriteList = true)]
    [DataMember]
    public List<CostEstimateLineSummaryDto> CostEstimateLineSummaries { get; set; } = new();

    [ProtoMember(1008, OverwriteList = true)]
    [DataMember]
    public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; } = new();

    /// <summary>
    /// Copies identity, rate, usage, last-change time and carbon usage from the calculation result,
    /// and takes the summaries from the caller. ResourceCalculationResult is never set here, so it
    /// stays null. If the caller passes null summaries, the property becomes null instead of
    /// keeping its empty default.
    /// </summary>
    public static ResourceResultDto ForGroupResource(IResourceCalculationResult calculationResult, List<CostEstimateLineSummaryDto> costEstimateLineSummaryDtos)
    {
        return new ResourceResultDto
        {
            Id = calculationResult.Id,
            Name = calculationResult.Name,
            CalculatedRate = calculationResult.CalculatedRate,
            ResourceUsage = calculationResult.ResourceUsage,
            RateLastChanged = calculationResult.RateLastChanged,
            CostEstimateLineSummaries = costEstimateLineSummaryDtos,
            CarbonFactorUsage = calculationResult.CarbonFactorUsage
        };
    }
}
