/*
 * Changes how the parent-state actions behave, so that choosing the state the parent already has
 * is no longer blocked and instead becomes a "close" command. The shared reasons are filtered, and
 * the execute path branches on whether the state actually changes.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  /// <summary>
  /// Places these actions first in the ResourceState ribbon group, and also marks them with
  /// InvisibleAction.
  /// </summary>
  [RibbonGroup(RibbonGroup.ResourceState, 0)]
  [InvisibleAction]
  public abstract class LegacyParentResourceStateActionBase : ParentResourceStateActionBase
  {
    protected LegacyParentResourceStateActionBase(IClientEventBroker clientEventBroker,
                                                  IResourceCommandService resourceCommandService,
                                                  ISecurityProvider securityProvider,
                                                  IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, resourceCommandService, securityProvider, productEditionProvider)
    { }

    /// <summary>
    /// Removes only the ResourceAlreadyInState reason, comparing the localized strings by value.
    /// For example, with Check chosen while the parent is already in Check, the action stays
    /// executable as long as no lock, read-only or unknown-parent reason applies.
    /// </summary>
    public override IEnumerable<string> CanExecuteFailedReasons
    {
      get
      {
        return from r in base.CanExecuteFailedReasons
               where r != Properties.Resources.ResourceAlreadyInState
               select r;
      }
    }

    /// <summary>
    /// When true, the save request carries a flag asking for closing after the save.
    /// </summary>
    protected override bool CloseAfterExecution() => true;

    public override void OnExecute()
    {
      // The commit is published before any save or close request, so an in-progress grid edit is
      // committed first.
      ClientEventBroker.PublishClientRequest(new CommitGridEditClientRequest(LockScope), true);
      // Parent in Finished, action Check: the parent is saved as Check and the change is
      // broadcast. Parent in Check, action Check: only CloseLockScopeClientRequest is sent, with
      // no save and no state message.
      if (CurrentParentState != StateToChangeTo)
      {
        ClientEventBroker.PublishClientRequest(new SaveEstimateAndParentStateRequest(LockScope, new ChangeGroupResourcetemState(StateToChangeTo), CloseAfterExecution()), true);

        // Published after the save request so that listeners, this action included, update
        // CurrentParentState and re-evaluate whether they can run.
        ClientEventBroker.PublishClientMessage(new ParentStateChangedClientMessage<ResourceState>(LockScope, StateToChangeTo));
      }
      else
        ClientEventBroker.PublishClientRequest(new CloseLockScopeClientRequest(LockScope), true);
    }
  }
}
