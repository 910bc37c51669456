using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Dtos.MetricCalculationSheet;

/// <summary>
/// This enum has no DataContract or EnumMember attributes, unlike most field sets here.
/// </summary>
[Flags]
public enum MetricCalculationSheetLineFields
{
    [SupportedInEditions(Editions.All)]
    None = 0,

    [Description("Line Number")]
    [SupportedInEditions(Editions.All)]
    LineNumber = 1 << 0,

    /// <summary>
    /// Description and Formula carry no Description attribute, unlike LineNumber.
    /// </summary>
    [SupportedInEditions(Editions.All)]
    Description = 1 << 1,

    [SupportedInEditions(Editions.All)]
    Formula = 1 << 2,

    /// <summary>
    /// The text typed into a line's value cell (a number or a formula).
    /// </summary>
    [SupportedInEditions(Editions.All)]
    RawValue = 1 << 3,
}
