using Calretec.ExpertEstimation.Client.Shell.DataProviders;
using Calretec.ExpertEstimation.Client.ViewModels.Graphing;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph
{
  /// <summary>
  /// Adds no members; every option comes from GraphOptionsModel under a cash-flow-specific type.
  /// </summary>
  public partial class CashFlowOptionsModel : GraphOptionsModel
  {
  }
}
