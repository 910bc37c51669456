/*
 * Lists the chart choices with their display text; six of them use fixed Description labels.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using System.ComponentModel;
using System.Dynamic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.UserColumns.UserColumnPieChart;

public enum ChartTypes
{
  [Description("Cost Totals")]
  CostTotal,
  [Description("Sell Totals")]
  SellTotal,
  [Description("Labour Values")]
  Labour,
  [Description("Material Values")]
  Material,
  [Description("Plant Values")]
  Plant,
  [Description("Subcontract Values")]
  Subcontract,
  /// <summary>
  /// The label is built at run time from a format with a {0} placeholder, so a supplied value X
  /// would read "X Values".
  /// </summary>
  [RunTimeEnumDescription("OtherResourceTypeTitle", "{0} Values")]
  Other
}
