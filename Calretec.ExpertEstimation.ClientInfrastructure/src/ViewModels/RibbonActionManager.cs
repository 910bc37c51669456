/*
 * Keeps one view model's ribbon actions in step with application state. ConstructCategories builds
 * the ribbon through the builder service, keeps every item, and derives the sorted context-menu
 * items. Each handled message updates a flag on one shared state context. When the update returns
 * true, the handler passes a context copy to NotifyActionsToReevaluate, which refreshes each item
 * and re-evaluates its action under a lock. Unforced notifications are dropped while this scope is
 * inactive or closing, and two requests let other code look up this scope's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

public class RibbonActionManager : IRibbonActionManager, IHaveLockScope,
    IHandle<CurrentProjectReadyClientMessage>,
    IHandle<CurrentProjectChangedClientMessage>,
    IHandle<TabDeactivatedClientMessage>,
    IHandle<TabActivatedClientMessage>,
    IHandle<ViewModelClosingChangedClientMessage>,
    IHandle<IsReadyChangedClientMessage>,
    IHandle<ViewModelReadOnlyChangedClientMessage>,
    IHandle<UsabilityUpdatedClientMessage>,
    IHandle<SecurityUpdatedClientMessage>,
    IHandle<LocksAppliedClientMessage>,
    IHandle<LocksChangedClientMessage>,
    IHandle<GridIsEditingChangedClientMessage>,
    IHandle<IsEditingChangedClientMessage>,
    IHandle<IsLockedChangedClientMessage>,
    IHandle<IsDirtyChangedClientMessage>,
    IHandle<GetRibbonActionScopedClientRequest>,
    IHandle<GetRibbonActionForScopeScopedClientRequest>,
    IHandle<EmptyWorkspaceLoadedClientMessage>,
    IHandle<ProjectWorkspaceClosingClientMessage>,
    IHandle<CurrentProjectProtectionChangedClientMessage>
{
    /// <summary>
    /// A manager whose child view model reports this view id counts itself active on any tab
    /// activation, and it is the only one that answers EmptyWorkspaceLoadedClientMessage.
    /// </summary>
    private static readonly Guid EmptyWorkspaceViewId = new("5B18FF02-AD38-480B-9700-3B68F8C19A9C");

    private readonly IRibbonBuilderService _ribbonBuilderService;
    private readonly IAmAViewModel _childViewModel;
    private readonly IRibbonActionStateContext _ribbonActionStateContext;
    private readonly object _reevaluation = new();

    public BindableCollectionEx<Category> Categories { get; set; } = new(manageHandleDependencies: true);
    /// <summary>
    /// Empty until ConstructCategories runs, so every re-evaluation and lookup before then visits
    /// no items.
    /// </summary>
    private IEnumerable<RibbonItem> AllRibbonItems { get; set; } = new List<RibbonItem>();
    public BindableCollectionEx<RibbonItem> ContextMenuItems { get; set; } = new(manageHandleDependencies: true);

    public RibbonActionManager(IRibbonBuilderService ribbonBuilderService, IRibbonActionStateContextBuilder ribbonActionStateContextBuilder,
        IAmAViewModel childViewModel)
    {
        _ribbonBuilderService = ribbonBuilderService;
        _childViewModel = childViewModel;
        _ribbonActionStateContext = ribbonActionStateContextBuilder.BuildContext(childViewModel);

        // SetLockScope already calls NotifyActionsToReevaluate here, but AllRibbonItems is still
        // the empty list, so no action is touched yet.
        if (childViewModel is IHaveLockScope lockScopeHaver)
        {
            SetLockScope(lockScopeHaver.LockScope);
        }
    }

    /// <summary>
    /// Must run before the handlers have anything to re-evaluate; Categories, AllRibbonItems and
    /// ContextMenuItems are replaced with new instances, not refilled.
    /// </summary>
    public void ConstructCategories()
    {
        var ribbon = _ribbonBuilderService.BuildRibbon(_childViewModel, _ribbonActionStateContext);
        Categories = new BindableCollectionEx<Category>(ribbon.Categories, manageHandleDependencies: true);

        AllRibbonItems = new List<RibbonItem>(ribbon.RibbonItems);

        GatherContextMenuItems();
    }

    private void GatherContextMenuItems()
    {
        // Only context-menu items, ordered by category, page, group and then Order; e.g. two items
        // in one group with Order 2 and 1 appear as 1, 2.
        var contextMenuItems = AllRibbonItems.Where(r => r.AppearsOnContextMenu)
            .OrderBy(r => r.RibbonCategory).ThenBy(r => r.RibbonPage)
            .ThenBy(r => r.RibbonGroup).ThenBy(r => r.Order).ToList();
        ContextMenuItems = new BindableCollectionEx<RibbonItem>(contextMenuItems, true);
    }

    /// <summary>
    /// copiedContext goes unchanged to every action's ReevaluateRibbonActionCanExecute;
    /// forceNotification both skips the scope gate below and is passed on to each action.
    /// </summary>
    private void NotifyActionsToReevaluate(IRibbonActionStateContext copiedContext, bool forceNotification = false)
    {
        if (!forceNotification)
        {
            // The caller has already updated the context flags, so a dropped notification loses no
            // state; a later notification still sees it.
            if (!_ribbonActionStateContext.MyScopeIsActive || _ribbonActionStateContext.MyScopeIsClosing)
            {
                return;
            }
        }

        // The handlers run at once on background threads: one re-evaluation at a time, so the last
        // one reads every update made before it and no older result overwrites a newer one.
        lock (_reevaluation)
        {
            AllRibbonItems
                .OrderBy(i => i is DropDownItem)
                .ForEach(ri =>
                {
                    // Item properties are refreshed before the action re-evaluates; ActionBase is
                    // taken as non-null for every top-level item.
                    ri.UpdateRibbonActionPropertiesBeforeNotification();
                    ri.ActionBase!.ReevaluateRibbonActionCanExecute(forceNotification, copiedContext);

                    // Only drop-down items whose action is an IDropdownButtonAction yield
                    // children, snapshotted to an array; a null anywhere in this chain ends this
                    // item's work.
                    var dynamicChildren = ((ri as DropDownItem)?.ActionBase as IDropdownButtonAction)?.DynamicChildItems.ToArrayEx("DynamicChildren");
                    if (dynamicChildren == null)
                    {
                        return;
                    }

                    dynamicChildren.ForEach(cri =>
                    {
                        cri?.UpdateRibbonActionPropertiesBeforeNotification();
                        cri?.ActionBase?.ReevaluateRibbonActionCanExecute(forceNotification, copiedContext);
                    });
                });
        }
    }

    public void Handle(CurrentProjectReadyClientMessage clientMessage)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        // The copy is taken before either update; the handler returns early only when both updates
        // return false.
        if (!_ribbonActionStateContext.UpdateAProjectIsOpen(true) && !_ribbonActionStateContext.UpdateAProjectIsClosing(false))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(CurrentProjectChangedClientMessage clientMessage)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        // Single & evaluates both sides, so the closing flag is always set to false; the open flag
        // is set to false only when the message has no ProjectId. The handler goes on if either
        // part reports true.
        if (!(clientMessage.ProjectId == null && _ribbonActionStateContext.UpdateAProjectIsOpen(false)) &
            !_ribbonActionStateContext.UpdateAProjectIsClosing(false))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(TabDeactivatedClientMessage message)
    {
        // Ignores other scopes and scopes that are already inactive. It also ignores a switch to
        // the properties pane that does not close the tab, so the ribbon stays active for it.
        if (message.ViewModel?.LockScope != LockScope ||
            (!message.Close && message.PropertiesPaneOpening) || !_ribbonActionStateContext.MyScopeIsActive)
        {
            return;
        }

        var copiedContext = _ribbonActionStateContext.CopyContext();
        if (!_ribbonActionStateContext.UpdateMyScopeIsActive(false))
        {
            return;
        }

        // Forced, since the scope is now inactive and the scope gate would otherwise drop the
        // notification.
        NotifyActionsToReevaluate(copiedContext, true);
    }

    public void Handle(TabActivatedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        // Active if the activated tab shares this lock scope, if this manager belongs to the empty
        // workspace, or if a properties pane targets a view model of this scope; any other tab
        // makes it inactive.
        var isActive = message.ViewModel.LockScope == LockScope ||
                       _childViewModel.GetViewId() == EmptyWorkspaceViewId ||
                       message.ViewModel is PropertiesPaneViewModel { Target: ViewModel target } && target.LockScope == LockScope;

        if (!_ribbonActionStateContext.UpdateMyScopeIsActive(isActive))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext, true);
    }

    public void Handle(ViewModelClosingChangedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        // Closing sets active to false and closing to true, and reopening reverses both; the
        // handler returns early only when both updates return false.
        if (!_ribbonActionStateContext.UpdateMyScopeIsActive(!message.Closing) &&
            !_ribbonActionStateContext.UpdateMyScopeIsClosing(message.Closing))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public virtual void Handle(IsReadyChangedClientMessage clientMessage)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        // Forced so a change of readiness reaches the actions even while the scope is inactive or
        // closing.
        if (!_ribbonActionStateContext.UpdateMyOwnerIsReady(clientMessage.IsReady))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext, true);
    }

    public void Handle(ViewModelReadOnlyChangedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        if (!_ribbonActionStateContext.UpdateMyViewModelIsReadOnly(message.IsReadOnly))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public virtual void Handle(UsabilityUpdatedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        // Both flags are updated without checking their results, and re-evaluation follows either
        // way.
        _ribbonActionStateContext.UpdateTheProjectIsLocked(message.IsProjectLocked);
        _ribbonActionStateContext.UpdateTheEditionIsReadOnly(message.Edition.IsReadOnlyEdition());

        NotifyActionsToReevaluate(copiedContext);
    }

    /// <summary>
    /// No context flag changes for security or lock messages; the actions are re-evaluated, still
    /// subject to the scope gate.
    /// </summary>
    public virtual void Handle(SecurityUpdatedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(LocksAppliedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(LocksChangedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(GridIsEditingChangedClientMessage clientMessage)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        if (!_ribbonActionStateContext.UpdateTheGridIsBeingEdited(clientMessage.GridIsEditing))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(IsEditingChangedClientMessage clientMessage)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        if (!_ribbonActionStateContext.UpdateMyScopeIsBeingEdited(clientMessage.IsEditing))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(IsLockedChangedClientMessage clientMessage)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        if (!_ribbonActionStateContext.UpdateMyScopeIsLocked(clientMessage.IsLocked))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(IsDirtyChangedClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        if (!_ribbonActionStateContext.UpdateMyScopeIsDirty(message.IsDirty))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public Guid LockScope { get; private set; }

    /// <summary>
    /// RibbonContainerViewModel calls this with the same scope it gives the child view model; it
    /// triggers an unforced re-evaluation.
    /// </summary>
    public void SetLockScope(Guid lockScope)
    {
        LockScope = lockScope;
        var copiedContext = _ribbonActionStateContext.CopyContext();
        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(GetRibbonActionScopedClientRequest message)
    {
        if (message.IsHandled)
        {
            return;
        }

        // With no items, the request is marked handled and RibbonAction is left as it was.
        if (AllRibbonItems.IsNullOrEmpty())
        {
            message.IsHandled = true;
            return;
        }

        // An calvetro type match wins; otherwise any assignable action is taken. SingleOrDefault
        // throws if two items match the same way.
        message.RibbonAction = AllRibbonItems.SingleOrDefault(i => i.ActionBase!.GetType() == message.RibbonActionType) ??
                               AllRibbonItems.SingleOrDefault(i => message.RibbonActionType.IsInstanceOfType(i.ActionBase));

        // Left unhandled when nothing matches, so another handler can still answer.
        message.IsHandled = message.RibbonAction != null;
    }

    public void Handle(GetRibbonActionForScopeScopedClientRequest message)
    {
        // Always handled, and returns AllRibbonItems itself; before ConstructCategories runs, that
        // is the empty list.
        message.IsHandled = true;
        message.RibbonActions = AllRibbonItems;
    }

    public void Handle(EmptyWorkspaceLoadedClientMessage message)
    {
        // Only the empty workspace's manager reacts, and it becomes active; it returns early if
        // the update returns false.
        if (_childViewModel.GetViewId() != EmptyWorkspaceViewId || !_ribbonActionStateContext.UpdateMyScopeIsActive(true))
        {
            return;
        }

        var copiedContext = _ribbonActionStateContext.CopyContext();
        NotifyActionsToReevaluate(copiedContext, true);
    }

    public void Handle(ProjectWorkspaceClosingClientMessage message)
    {
        var copiedContext = _ribbonActionStateContext.CopyContext();
        // Sets the closing flag; the CurrentProjectReady and CurrentProjectChanged handlers set it
        // to false again.
        if (!_ribbonActionStateContext.UpdateAProjectIsClosing(true))
        {
            return;
        }

        NotifyActionsToReevaluate(copiedContext);
    }

    public void Handle(CurrentProjectProtectionChangedClientMessage message)
    {
        if (!_ribbonActionStateContext.UpdateTheProjectWasOpenedReadOnly(message.IsOpenedReadOnly))
        {
            return;
        }

        var copiedContext = _ribbonActionStateContext.CopyContext();
        NotifyActionsToReevaluate(copiedContext);
    }

    /// <summary>
    /// RibbonContainerViewModel uses this to create one manager per child view model, then calls
    /// ConstructCategories.
    /// </summary>
    public delegate IRibbonActionManager Factory(IAmAViewModel childViewModel);
}
