/*
 * Shared base for ribbon actions that set the state of the parent resource group. It tracks two
 * things from broker messages, the locked record id and the parent's current state, and after each
 * update it signals that executability may have changed. CanExecuteFailedReasons turns that
 * tracked state into blocking messages. OnExecute publishes, in order, a grid-edit commit, a save
 * carrying the target state, and a state-changed message that instances of this class handle to
 * refresh CurrentParentState.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Security.Resources.ResourceExplorer;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  /// <summary>
  /// Requires EditResourceExplorerPrivilege. The three IHandle implementations are how the tracked
  /// state gets filled in.
  /// </summary>
  [Privilege(typeof(EditResourceExplorerPrivilege))]
  public abstract class ParentResourceStateActionBase : ReadOnlyAwareDirectActionBase,
                                                        IHandle<LockedRecordIdChangedClientMessage>,
                                                        IHandle<ParentStateClientMessage<ResourceState>>,
                                                        IHandle<ParentStateChangedClientMessage<ResourceState>>,
                                                        IButtonAction
  {
    /// <summary>
    /// Kept for derived classes; this class itself never calls it.
    /// </summary>
    protected readonly IResourceCommandService ResourceCommandService;

    /// <summary>
    /// Stays Guid.Empty until a LockedRecordIdChangedClientMessage arrives. While it is empty,
    /// CanExecuteFailedReasons yields CantChangeStateUnknownParent, and CreateUpdateRequest uses it
    /// as the resource Id.
    /// </summary>
    private Guid _lockedRecordId;
    private IClientEventBroker _clientEventBroker;

    protected ParentResourceStateActionBase(IClientEventBroker clientEventBroker,
                                            IResourceCommandService resourceCommandService,
                                            ISecurityProvider securityProvider,
                                            IProductEditionProvider productEditionProvider)
      : base(securityProvider, productEditionProvider)
    {
      ResourceCommandService = resourceCommandService;
      ClientEventBroker = clientEventBroker;
    }

    /// <summary>
    /// Only the constructor sets this. Because of the equality check, the property-changed
    /// notification is raised only when the value actually changes.
    /// </summary>
    protected IClientEventBroker ClientEventBroker
    {
      get { return _clientEventBroker; }
      private set
      {
        if (_clientEventBroker == value)
          return;

        _clientEventBroker = value;
        NotifyOfPropertyChange("ClientEventBroker");
      }
    }

    /// <summary>
    /// Evaluated lazily, base reasons first. For example, with a locked scope, an empty record id
    /// and a parent already in the target state, three reasons follow the base ones in that order.
    /// </summary>
    public override IEnumerable<string> CanExecuteFailedReasons
    {
      get
      {
        foreach (var reason in base.CanExecuteFailedReasons)
          yield return reason;

        if (RibbonActionStateContext.TheProjectWasOpenedReadOnly)
          yield return ExpertEstimation.ClientInfrastructure.Properties.Resources.ProjectIsReadOnlyAccess;

        if (RibbonActionStateContext.MyScopeIsLocked)
          yield return Properties.Resources.CantChangeStateLockedParent;

        if (_lockedRecordId == Guid.Empty)
          yield return Properties.Resources.CantChangeStateUnknownParent;

        if (CurrentParentState == StateToChangeTo)
          yield return Properties.Resources.ResourceAlreadyInState;
      }
    }

    /// <summary>
    /// Read-only if any one of the three conditions holds. An opened-read-only project still blocks
    /// execution through the reason above, even though CanExecuteWhenItemIsReadOnly is true.
    /// </summary>
    protected override bool DetermineIsReadOnly() => 
      RibbonActionStateContext.TheProjectIsLocked ||
      RibbonActionStateContext.TheEditionIsReadOnly ||
      RibbonActionStateContext.TheProjectWasOpenedReadOnly;

    public override bool CanExecuteWhenItemIsReadOnly => true;

    /// <summary>
    /// Calling NotifyCanExecuteChanged makes the reasons get evaluated again, so an action with an
    /// unknown parent becomes usable as soon as an id arrives.
    /// </summary>
    public void Handle(LockedRecordIdChangedClientMessage clientMessage)
    {
      _lockedRecordId = clientMessage.LockedRecordId;
      NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Holds the enum's default value until a ParentState or ParentStateChanged message is handled.
    /// </summary>
    protected ResourceState CurrentParentState;
    protected abstract ResourceState StateToChangeTo { get; }

    /// <summary>
    /// Sets the state from a reported parent state. The handler below does the same from a change
    /// notification, and this class publishes such a notification itself in OnExecute.
    /// </summary>
    public void Handle(ParentStateClientMessage<ResourceState> clientMessage)
    {
      CurrentParentState = clientMessage.State;
      NotifyCanExecuteChanged();
    }

    public void Handle(ParentStateChangedClientMessage<ResourceState> clientMessage)
    {
      CurrentParentState = clientMessage.NewState;
      NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Defaults to false, so the base execute path asks for a save without a close.
    /// </summary>
    protected virtual bool CloseAfterExecution() => false;

    /// <summary>
    /// There is no state comparison here; a parent already in the target state is kept out by the
    /// ResourceAlreadyInState reason. The commit comes before the save, and the save before the
    /// state broadcast.
    /// </summary>
    public override void OnExecute()
    {
      ClientEventBroker.PublishClientRequest(new CommitGridEditClientRequest(LockScope), true);

      ClientEventBroker.PublishClientRequest(new SaveEstimateAndParentStateRequest(LockScope, new ChangeGroupResourcetemState(StateToChangeTo), CloseAfterExecution()), true);
      ClientEventBroker.PublishClientMessage(new ParentStateChangedClientMessage<ResourceState>(LockScope, StateToChangeTo));
    }

    /// <summary>
    /// Builds an update that sets only the State field, flagged through ResourceFields.State, for
    /// the locked record.
    /// </summary>
    protected UpdateResourceRequest CreateUpdateRequest(ResourceState state) =>
      new UpdateResourceRequest { Id = _lockedRecordId, Fields = ResourceFields.State, State = state };
  }
}
