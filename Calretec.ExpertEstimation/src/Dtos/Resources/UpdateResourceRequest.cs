/*
 * Request to update one resource, identified by Id. It carries a ResourceFields value along with
 * the full set of editable values: text fields, rates, type, state, factors, quantities, currency,
 * template, formula, user columns, units per unit, folder path and carbon allocations.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class UpdateResourceRequest
{
    /// <summary>
    /// Fields is sent as tag 1 together with every value below. This class does not tie it to any
    /// subset of the members.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public ResourceFields Fields { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public string Name { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public string Description { get; set; }

    [ProtoMember(5)]
    [DataMember]
    public string Code { get; set; }

    [ProtoMember(6)]
    [DataMember]
    public string Unit { get; set; }

    [ProtoMember(7)]
    [DataMember]
    public decimal BaseRate { get; set; }

    [ProtoMember(8)]
    [DataMember]
    public decimal RateAdjustment { get; set; }

    /// <summary>
    /// SellRate and ResourceTemplateId are nullable, so "not set" stays different from zero or an
    /// empty Guid. The other numeric members default to 0 when absent.
    /// </summary>
    [ProtoMember(9)]
    [DataMember]
    public decimal? SellRate { get; set; }

    [ProtoMember(10)]
    [DataMember]
    public ResourceType ResourceType { get; set; }

    [ProtoMember(11)]
    [DataMember]
    public ResourceState State { get; set; }

    [ProtoMember(12)]
    [DataMember]
    public string Supplier { get; set; }

    [ProtoMember(13)]
    [DataMember]
    public decimal AppliedFactor { get; set; }

    [ProtoMember(14)]
    [DataMember]
    public decimal TaxImpost { get; set; }

    [ProtoMember(15)]
    [DataMember]
    public decimal BaseQuantity { get; set; }

    [ProtoMember(16)]
    [DataMember]
    public decimal UnitsPerDay { get; set; }

    [ProtoMember(17)]
    [DataMember]
    public string CurrencyCode { get; set; }

    [ProtoMember(18)]
    [DataMember]
    public Guid? ResourceTemplateId { get; set; }

    [ProtoMember(19)]
    [DataMember]
    public string AutomaticFormula { get; set; }

    /// <summary>
    /// Maps user column ids to text values. It has no OverwriteList, so decoded entries go into the
    /// dictionary that already exists, which starts empty.
    /// </summary>
    [ProtoMember(20)]
    [DataMember]
    public Dictionary<Guid, string> UserColumnValues { get; set; } = new();

    /// <summary>
    /// OverwriteList here and on CarbonProfileAllocations makes decoded data replace the empty
    /// defaults instead of adding to them.
    /// </summary>
    [ProtoMember(21, OverwriteList = true)]
    [DataMember]
    public List<UnitPerUnitDto> UnitsPerUnit { get; set; } = new();

    /// <summary>
    /// FolderPath is the only member marked as a nullable reference, so null is an expected value
    /// here.
    /// </summary>
    [ProtoMember(22)]
    [DataMember]
    public string? FolderPath { get; set; }

    /// <summary>
    /// Defaults to an empty array, not null.
    /// </summary>
    [ProtoMember(23, OverwriteList = true)]
    [DataMember]
    public CarbonProfileAllocationDto[] CarbonProfileAllocations { get; set; } = Array.Empty<CarbonProfileAllocationDto>();
}
