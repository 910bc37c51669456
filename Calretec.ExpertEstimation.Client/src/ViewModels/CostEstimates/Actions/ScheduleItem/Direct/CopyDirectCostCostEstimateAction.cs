/*
 * Binds the generic copy behaviour of CopyActionBase to cost estimate lines of the direct cost
 * schedule, with CostEstimateDetailsClipboardModel as the clipboard form. The class itself holds
 * no copy logic.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// This is the only action in this folder that declares its privilege through an attribute,
  /// naming CopyCostEstimatePrivilege. It sits in the CopyPasteLite group with 1.
  /// </summary>
  [Privilege(typeof(CopyCostEstimatePrivilege))]
  [RibbonGroup(RibbonGroup.CopyPasteLite, 1)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class CopyDirectCostCostEstimateAction : CopyActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>
  {
    /// <summary>
    /// The clipboard context's type arguments must match the base class's,
    /// CostEstimateLineViewModel and CostEstimateDetailsClipboardModel. All four dependencies pass
    /// to the base unchanged.
    /// </summary>
    public CopyDirectCostCostEstimateAction(
      IClientEventBroker clientEventBroker,
      IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider) : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
    {
    }
  }
}
