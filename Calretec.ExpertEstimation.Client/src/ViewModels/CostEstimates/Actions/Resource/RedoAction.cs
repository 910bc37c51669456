/*
 * Extends the cost-estimate redo command so that it is blocked while the parent group is in Check
 * or Finished and the current project marks estimates in that state as read-only. The parent state
 * comes only from ParentStateChangedClientMessage, and every update triggers a new evaluation of
 * executability.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  /// <summary>
  /// Fourth in DefaultActionsGroup, between paste (0) and save (4).
  /// </summary>
  [RibbonGroup(RibbonGroup.DefaultActionsGroup, 3)]
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  public class RedoAction : CostEstimateRedoActionBase, IHandle<ParentStateChangedClientMessage<ResourceState>>
  {
    /// <summary>
    /// Keeps the enum default until the first change message; the initial ParentStateClientMessage
    /// is not handled here.
    /// </summary>
    private Enums.ResourceState _currentParentGroupResourceState;
    /// <summary>
    /// The provider is read each time the reasons are evaluated, so its read-only flags take effect
    /// at the next evaluation.
    /// </summary>
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

    public RedoAction(IClientEventBroker clientEventBroker,
                      ISecurityProvider securityProvider,
                      IProductEditionProvider productEditionProvider,
                      ICurrentProjectInformationProvider currentProjectInformationProvider)
      : base(clientEventBroker, securityProvider, productEditionProvider)
    {
      _currentProjectInformationProvider = currentProjectInformationProvider;
    }

    /// <summary>
    /// Base reasons come first. At most one of the two checks below can apply, because the state
    /// cannot be both Check and Finished.
    /// </summary>
    public override IEnumerable<string> CanExecuteFailedReasons
    {
      get
      {
        foreach (var reason in base.CanExecuteFailedReasons)
          yield return reason;

        // Parent in Check with CheckCostEstimatesAreReadOnly true adds the Check prevention
        // message. Parent in Check with the flag false adds nothing.
        if (_currentParentGroupResourceState == ResourceState.Check && _currentProjectInformationProvider.CheckCostEstimatesAreReadOnly)
          yield return Properties.Resources.CostEstimateCheckActionPreventionMessage;

        if (_currentParentGroupResourceState == ResourceState.Finished && _currentProjectInformationProvider.FinshedCostEstimatesAreReadOnly)
          yield return Properties.Resources.CostEstimateFinishedActionPreventionMessage;
      }
    }
    /// <summary>
    /// Called after a parent-state action has run, so redo re-evaluates against the new state.
    /// </summary>
    public void Handle(ParentStateChangedClientMessage<ResourceState> clientMessage)
    {
      _currentParentGroupResourceState = clientMessage.NewState;
      NotifyCanExecuteChanged();
    }
  }
}
