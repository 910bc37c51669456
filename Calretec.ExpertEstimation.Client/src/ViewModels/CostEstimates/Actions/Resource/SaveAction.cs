/*
 * Lets the resource view save the estimate together with a parent state change. The base class
 * does the saving; this class only decides when a save counts as complete, based on the state
 * change it carries.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  [RibbonGroup(RibbonGroup.DefaultActionsGroup, 4)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class SaveAction : SaveEstimateAndParentStateActionBase
  {
    /// <summary>
    /// The as-cast yields null when StateChange is null or is some other kind of change.
    /// </summary>
    private ChangeGroupResourcetemState GroupResourceStateChange => StateChange as ChangeGroupResourcetemState;

    /// <summary>
    /// Complete only for a group resource state change whose target is not Unfinished. Check gives
    /// true, Unfinished gives false, and no change gives false.
    /// </summary>
    protected override bool IsComplete => GroupResourceStateChange != null && GroupResourceStateChange.ResourceState != ResourceState.Unfinished;

    public SaveAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
      : base(clientEventBroker, securityProvider, productEditionProvider)
    {
    }
  }
}
