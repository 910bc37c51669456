using System;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

/// <summary>
/// Wraps a screen with its ribbon, forwarding lock scope changes to both the screen and its ribbon
/// manager.
/// </summary>
public class RibbonContainerViewModel : Conductor<ViewModel>, IHaveLockScope,
    IHandle<CloseLockScopeClientRequest>, IHandle<GetViewClientRequest>
{
    private readonly ViewModel _childViewModel;
    private readonly IRibbonActionManager _ribbonActionManager;

    public ViewModel ChildViewModel => _childViewModel;

    /// <summary>
    /// The screen shown in the view's Container.
    /// </summary>
    public ViewModel Container => _childViewModel;

    public RibbonContainerViewModel(ViewModel childViewModel, RibbonActionManager.Factory ribbonActionManagerFactory)
    {
        _childViewModel = childViewModel;
        // The tab's header is the screen's name, which screens may set once loaded.
        _childViewModel.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(DisplayName)) NotifyOfPropertyChange(nameof(DisplayName));
        };
        _ribbonActionManager = ribbonActionManagerFactory(_childViewModel);
        // Categories are built immediately, so the properties below are valid once the container
        // exists.
        _ribbonActionManager.ConstructCategories();
    }

    /// <summary>
    /// The screen's name (the tab's header).
    /// </summary>
    public override string DisplayName
    {
        get => _childViewModel.DisplayName;
        set => _childViewModel.DisplayName = value;
    }

    public BindableCollectionEx<RibbonItem> ContextMenuItems => _ribbonActionManager.ContextMenuItems;

    public BindableCollectionEx<Category> Categories => _ribbonActionManager.Categories;

    /// <summary>
    /// Reads the manager's current collection each time, since building replaces it.
    /// </summary>
    public bool HasCategories => Categories.Any();

    public bool ShowStatusBar => _childViewModel is IHaveAStatusBar;

    protected override void OnInitialize()
    {
        base.OnInitialize();
        ActivateItem(_childViewModel);
    }

    public Guid LockScope => ChildViewModel.LockScope;

    /// <summary>
    /// The child is updated before the manager, whose re-evaluation then runs with the new scope.
    /// </summary>
    public void SetLockScope(Guid lockScope)
    {
        ChildViewModel.SetLockScope(lockScope);
        _ribbonActionManager.SetLockScope(lockScope);
    }

    /// <summary>
    /// The screen of this lock scope is closed with its tab (the workspace drops the tab and the
    /// screen's scope ends).
    /// </summary>
    public void Handle(CloseLockScopeClientRequest message)
    {
        message.IsHandled = true;
        Execute.OnUIThread(() => TryClose());
    }

    /// <summary>
    /// The view showing this lock scope's screen (of the asked type, when one is given), e.g. for
    /// the actions that work on its grid.
    /// </summary>
    public void Handle(GetViewClientRequest message)
    {
        if (message.ViewModelType == null || message.ViewModelType.IsInstanceOfType(ChildViewModel))
        {
            message.View = ChildViewModel.GetView() as FrameworkElement;
            message.IsHandled = true;
        }
    }
}
