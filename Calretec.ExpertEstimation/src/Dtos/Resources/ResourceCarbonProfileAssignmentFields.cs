/*
 * Bit flags that pick fields of a resource's carbon profile assignment. Every member is tagged
 * with Editions.Genesis and has a Description label. Each field is one bit; for example,
 * CarbonProfile | Multiplier = 8 + 16 = 24.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[DataContract]
[Flags]
public enum ResourceCarbonProfileAssignmentFields
{
    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    [Description("None")]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    [Description("Name")]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    [Description("Description")]
    Description = 1 << 1,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    [Description("Unit")]
    Unit = 1 << 2,

    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    [Description("Carbon Profile")]
    CarbonProfile = 1 << 3,

    /// <summary>
    /// Multiplier is the top bit (16), so all five fields together total 31.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.Genesis)]
    [Description("Multiplier")]
    Multiplier = 1 << 4,
}
