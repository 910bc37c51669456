/*
 * Bit flags that pick matrix fields, with one bit per field and None as zero. For example,
 * MatrixName | Unit = 1 | 4 = 5, and all four fields together give 15.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices;

[DataContract]
[Flags]
public enum MatrixFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Name")]
    [SupportsReplace]
    MatrixName = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Description")]
    [SupportsReplace]
    Description = 1 << 1,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Unit")]
    [SupportsReplace]
    Unit = 1 << 2,

    /// <summary>
    /// DefaultQuantity (8) is the only non-zero member without SupportsReplace.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Default Quantity")]
    DefaultQuantity = 1 << 3,
}
