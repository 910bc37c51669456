/*
 * Lists the rows of the save point analysis, each with display text from a Description attribute.
 * Implicit values run from 0 to 20 in declaration order.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints;

public enum SavePointAnalysisDataRow
{
  [Description("Date Created")]
  SavePointDateTime,
  [Description("Project Total")]
  ProjectTotal,
  [Description("Estimated Total")]
  EstimatedTotal,
  [Description("Direct Total")]
  DirectTotal,
  /// <summary>
  /// Labour through Other reuse the same labels as the overhead rows below, so the label alone does
  /// not identify a member.
  /// </summary>
  [Description("Labour")]
  DirectLabour,
  [Description("Material")]
  DirectMaterial,
  [Description("Plant")]
  DirectPlant,
  [Description("Subcontract")]
  DirectSubcontract,
  [Description("Other")]
  DirectOther,
  [Description("Overhead Total")]
  OverheadTotal,
  [Description("Labour")]
  OverheadLabour,
  [Description("Material")]
  OverheadMaterial,
  [Description("Plant")]
  OverheadPlant,
  [Description("Subcontract")]
  OverheadSubcontract,
  [Description("Other")]
  OverheadOther,
  [Description("Preadjustments")]
  Preadjustments,
  [Description("Risk And Opportunities")]
  RiskAndOpportunities,
  [Description("Margin")]
  Margin,
  [Description("Postadjustments")]
  Postadjuments,
  [Description("Provisional Sum")]
  ProvisionalSum,
  [Description("Metrics")]
  Metrics,
}
