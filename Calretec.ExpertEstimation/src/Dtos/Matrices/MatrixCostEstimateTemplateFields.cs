/*
 * Bit flags that pick fields of a matrix cost estimate template. Each member is its own bit, so
 * members combine with bitwise OR; for example, Name | Quantity = 1 | 2 = 3. None (0) means no
 * field is picked.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices;

[DataContract]
[Flags]
public enum MatrixCostEstimateTemplateFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Name")]
    [SupportsReplace]
    Name = 1 << 0,

    /// <summary>
    /// Quantity (2) has no SupportsReplace attribute, unlike Name.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Quantity")]
    Quantity = 1 << 1,
}
