/*
 * Declares the ribbon actions for a single view: every class carries the same owner view id, and
 * its RibbonGroup attribute gives a group and a number. Most classes are thin subclasses that only
 * pass their injected services to a base action. UndoAction and RedoAction add their own logic.
 * They implement Caliburn.Micro's IHandle for parent schedule item state messages and remember the
 * latest state. They then add reasons to the base list of why the action can't run when the parent
 * is in Check or Finished and the project provider marks that state read-only. Each handled
 * message calls NotifyCanExecuteChanged so those reasons are read again.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

//General
[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.General, 0)]
public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
{
    /// <summary>
    /// Passes the event broker, security provider and edition provider to the base class unchanged;
    /// the filter editor behaviour comes from the base class.
    /// </summary>
    public OpenFilterEditorAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) { }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.General, 2)]
public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
{
    public OpenGridSearchAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) { }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Item, 0)]
public class PasteParentSplitAction : PasteParentSplitActionBase
{
    /// <summary>
    /// Unlike most actions here, this one takes no event broker; only security and edition
    /// providers reach the base class.
    /// </summary>
    public PasteParentSplitAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider) { }
}

//ScheduleItem
[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.ScheduleItem, 9)]
public class PreviousCostEstimateAction : PreviousCostEstimateActionBase
{
    public PreviousCostEstimateAction(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker, IProductEditionProvider productEditionProvider) : base(securityProvider, clientEventBroker, productEditionProvider) { }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Item, 3)]
public class RedoAction : CostEstimateRedoActionBase, IHandle<ParentStateClientMessage<CostScheduleItemState>>, IHandle<ParentStateChangedClientMessage<CostScheduleItemState>>
{
    /// <summary>
    /// Holds the enum's default value until the first parent state message arrives, so the checks
    /// below compare against that default until then.
    /// </summary>
    private CostScheduleItemState _currentParentScheduleItemState;

    /// <summary>
    /// Read on every enumeration of the reasons, so a change to the project's read-only flags shows
    /// up the next time the reasons are requested.
    /// </summary>
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

    public RedoAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, ICurrentProjectInformationProvider currentProjectInformationProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
    {
        this._currentProjectInformationProvider = currentProjectInformationProvider;
    }

    /// <summary>
    /// An iterator, so nothing runs until a caller enumerates it. Base reasons come first, then at
    /// most one extra message, because the stored state can't be both Check and Finished. For
    /// example, state Check with CheckCostEstimatesAreReadOnly true yields the base reasons plus
    /// the check message. State Finished with FinshedCostEstimatesAreReadOnly false yields only the
    /// base reasons.
    /// </summary>
    public override IEnumerable<string> CanExecuteFailedReasons

    {
        get
        {
            // Forwards the base reasons in their own order so the state rules below only add
            // reasons and never hide one.
            foreach (var canExecuteFailedReason in base.CanExecuteFailedReasons)
            {
                yield return canExecuteFailedReason;
            }
            // Both parts must hold: a parent in Check only blocks redo when the project makes
            // checked estimates read-only.
            if (_currentParentScheduleItemState == CostScheduleItemState.Check && _currentProjectInformationProvider.CheckCostEstimatesAreReadOnly)
            {
                yield return Properties.Resources.CostEstimateCheckActionPreventionMessage;
            }
            if (_currentParentScheduleItemState == CostScheduleItemState.Finished && _currentProjectInformationProvider.FinshedCostEstimatesAreReadOnly)
            {
                yield return Properties.Resources.CostEstimateFinishedActionPreventionMessage;
            }
        }
    }

    public void Handle(ParentStateClientMessage<CostScheduleItemState> clientMessage)
    {
        // This message carries the parent's current state in State, unlike the changed message
        // below, which uses NewState.
        _currentParentScheduleItemState = clientMessage.State;
        // Tells listeners that availability may have changed, so CanExecuteFailedReasons is
        // evaluated again with the stored state.
        NotifyCanExecuteChanged(false);
    }

    public void Handle(ParentStateChangedClientMessage<CostScheduleItemState> clientMessage)
    {
        // Only the new state is kept; any previous state on the message is not used here.
        _currentParentScheduleItemState = clientMessage.NewState;
        NotifyCanExecuteChanged(false);
    }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Layout, 10)]
public class RestoreLayoutAction : CostEstimateRestoreLayoutActionBase
{
    /// <summary>
    /// Also hands a grid layout manager to the base, which the other actions in this file don't
    /// take.
    /// </summary>
    public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider) { }
}

//Item
[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Item, 4)]
public class SaveAction : ScheduleItemSaveActionBase
{
    public SaveAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) { }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Common, 0)]
public class SaveAndCloseAction : SaveAndCloseActionBase
{
    public SaveAndCloseAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) { }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Layout, 0)]
public class ShowItemDetailsAction : ShowItemDetailsActionBase
{
    public ShowItemDetailsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) { }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Item, 2)]
public class UndoAction : CostEstimateUndoActionBase, IHandle<ParentStateClientMessage<CostScheduleItemState>>, IHandle<ParentStateChangedClientMessage<CostScheduleItemState>>
{
    /// <summary>
    /// Same role as in RedoAction: the last reported parent state, or the enum default before any
    /// message.
    /// </summary>
    private CostScheduleItemState _currentParentScheduleItemState;

    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

    public UndoAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, ICurrentProjectInformationProvider currentProjectInformationProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
    {
        this._currentProjectInformationProvider = currentProjectInformationProvider;
    }

    /// <summary>
    /// Same rules as RedoAction: base reasons, then the Check or Finished message when the matching
    /// read-only flag is set. A change to one copy needs the same change in the other.
    /// </summary>
    public override IEnumerable<string> CanExecuteFailedReasons

    {
        get
        {
            foreach (var canExecuteFailedReason in base.CanExecuteFailedReasons)
            {
                yield return canExecuteFailedReason;
            }
            if (_currentParentScheduleItemState == CostScheduleItemState.Check && _currentProjectInformationProvider.CheckCostEstimatesAreReadOnly)
            {
                yield return Properties.Resources.CostEstimateCheckActionPreventionMessage;
            }
            if (_currentParentScheduleItemState == CostScheduleItemState.Finished && _currentProjectInformationProvider.FinshedCostEstimatesAreReadOnly)
            {
                yield return Properties.Resources.CostEstimateFinishedActionPreventionMessage;
            }
        }
    }

    public void Handle(ParentStateClientMessage<CostScheduleItemState> clientMessage)
    {
        // Stores the current parent state from State and triggers re-evaluation of whether undo
        // can run.
        _currentParentScheduleItemState = clientMessage.State;
        NotifyCanExecuteChanged(false);
    }

    public void Handle(ParentStateChangedClientMessage<CostScheduleItemState> clientMessage)
    {
        // Takes NewState from the change message and refreshes availability in the same way as the
        // handler above.
        _currentParentScheduleItemState = clientMessage.NewState;
        NotifyCanExecuteChanged(false);
    }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.Parent, 0)]
public class UnfinishParentScheduleItemAction : UnfinishParentScheduleItemActionBase
{
    /// <summary>
    /// Both the direct and the overhead cost schedule command services are passed to the base class
    /// along with the broker and providers.
    /// </summary>
    public UnfinishParentScheduleItemAction(IClientEventBroker clientEventBroker, IDirectCostScheduleCommandService directCostScheduleCommandService, IOverheadCostScheduleCommandService overheadCostScheduleCommandService, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, productEditionProvider) { }
}

[RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52"), RibbonGroup(RibbonGroup.ScheduleItem, 4)]
public sealed class ViewAssignedCostEstimateAction : ViewAssignedCostEstimateActionBase
{
    /// <summary>
    /// Sealed, unlike the other actions; it forwards a matrix provider in addition to the usual
    /// broker, security and edition providers.
    /// </summary>
    public ViewAssignedCostEstimateAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IMatrixProvider matrixProvider) : base(clientEventBroker, securityProvider, productEditionProvider, matrixProvider) { }
}
