/*
 * The metadata names the conflict resolution section a view model belongs to. ResolutionSection
 * lists those sections with Description labels, and its implicit values run from 0 to 20 in
 * declaration order.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution;

public interface IConflictResolutionViewModelMetadata
{
  ResolutionSection Section { get; }
}

public enum ResolutionSection
{
  [Description("Overview")]
  Overview,

  /// <summary>
  /// Some labels differ from member names: Prorata displays as Quantity Change, and Mode as
  /// Estimate Mode.
  /// </summary>
  [Description("Quantity Change")]
  Prorata,

  [Description("Estimate Mode")]
  Mode,

  [Description("Resources")]
  Resources,

  [Description("Resource Question Defines")]
  QuestionDefines,

  [Description("Schedule Question Defines")]
  ScheduleQuestionDefines,

  [Description("Currency")]
  Currencies,

  [Description("Calculation Templates")]
  Templates,

  [Description("Global Defines")]
  GlobalDefines,

  [Description("Take Off Sets")]
  TakeOffSets,

  [Description("Metrics")]
  Metrics,

  [Description("Matrix Templates")]
  MatrixTemplates,

  /// <summary>
  /// This member shares the label Matrix Defines with the next one, so only the enum value tells
  /// the two apart.
  /// </summary>
  [Description("Matrix Defines")]
  MICETMatrixDefines,

  [Description("Matrix Defines")]
  MatrixDefines,

  [Description("Incompatibilities")]
  IncompatibleMatrixComponents,

  [Description("Append or Replace")]
  CostEstimateAppendOrReplace,

  [Description("Resource User Defined Columns")]
  ResourceUserDefinedColumns,

  [Description("Cost Schedule User Defined Columns")]
  ScheduleUserDefinedColumns,

  [Description("Matrix Items")]
  MatrixItem,

  [Description("Carbon Emission Factors")]
  CarbonFactors,

  [Description("Carbon Emission Profiles")]
  CarbonProfiles,
}
