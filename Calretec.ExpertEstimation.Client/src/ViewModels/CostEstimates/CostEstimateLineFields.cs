/*
 * Flags enum of cost estimate line fields, one bit each from Description (1) to ResourceId (512),
 * with None as 0. Attributes mark which fields support replace, which editions and estimate modes
 * support each field, and which fields special paste excludes.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;

/// <summary>
/// Fields combine bitwise, so Description | Quantity = 1 + 8 = 9, and all ten fields together give
/// 1023.
/// </summary>
[Flags]
public enum CostEstimateLineFields
{
  [SupportedInEditions(Editions.All)]
  None = 0,

  [Description("Description")]
  [SupportsReplace]
  [SupportedInEditions(Editions.All)]
  Description = 1,

  /// <summary>
  /// Formula carries no Description attribute, unlike the other named fields.
  /// </summary>
  [SupportsReplace]
  [SupportedInEditions(Editions.All)]
  Formula = 1 << 1,

  [Synonyms("Resource Name", "Res Name")]
  [Description("Resource Name")]
  [SupportedInEditions(Editions.All)]
  ResourceName = 1 << 2,

  [Synonyms("Quantity", "Qty")]
  [Description("Quantity")]
  [SupportedInEditions(Editions.All)]
  Quantity = 1 << 3,

  /// <summary>
  /// Production and Number are both tied to the Production calculation mode.
  /// </summary>
  [SupportedInEstimateMode(CostEstimateCalculationMode.Production)]
  [Description("Production")]
  [SupportedInEditions(Editions.All)]
  Production = 1 << 4,

  [SupportedInEstimateMode(CostEstimateCalculationMode.Production)]
  [Description("Number")]
  [SupportedInEditions(Editions.All)]
  Number = 1 << 5,

  [Description("Matrix Item")]
  [EnumMember]
  [ExcludeFromSpecialPaste]
  [SupportedInEditions(Editions.MICET)]
  MatrixItemIdentifier = 1 << 6,

  [Description("Excluded")]
  [EnumMember]
  [ExcludeFromSpecialPaste]
  [SupportedInEditions(Editions.MICET)]
  IsExcluded = 1 << 7,

  [Description("Tags")]
  [SupportsReplace]
  [EnumMember]
  [SupportedInEditions(Editions.All)]
  Tags = 1 << 8,

  [Description("Resource")]
  [ExcludeFromSpecialPaste]
  [SupportedInEditions(Editions.All)]
  ResourceId = 1 << 9,
}
