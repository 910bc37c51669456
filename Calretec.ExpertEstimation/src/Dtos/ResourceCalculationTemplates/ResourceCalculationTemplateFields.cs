/*
 * Bit flags for resource calculation template fields. Name (1) and Description (2) both carry
 * SupportsReplace, and together they equal 3.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;

[DataContract]
[Flags]
public enum ResourceCalculationTemplateFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Name")]
    [SupportsReplace]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Description")]
    [SupportsReplace]
    Description = 1 << 1,
}
