/*
 * Opens a view model as a tab in the shell's active item. When T implements IAmASingleInstance, an
 * existing tab whose child is already a T is reused. Otherwise the base creates a new scoped view
 * model. ShowViewModel activates the tab in both cases.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

public class ShowTab<T> : ShowResult<T> where T : ViewModel
{
    /// <summary>
    /// Used for tab lookup and activation, while the base class resolves new view models through
    /// its own Shell property.
    /// </summary>
    public ShellViewModel ShellViewModel { get; set; }

    public ShowTab(Action<T> initAction) : base(initAction)
    {
    }

    protected override RibbonContainerViewModel InitializeViewModel()
    {
        if (IsSingleInstanceTab())
        {
            var viewModel = TryGetExistingTabForViewModelType();

            if (viewModel != null)
            {
                // A reused tab still has the init action run on its child by ExecuteAction. No new
                // scope or deactivation subscription is created for it.
                return viewModel;
            }
        }

        return base.InitializeViewModel();
    }

    private static bool IsSingleInstanceTab()
    {
        return typeof(IAmASingleInstance).IsAssignableFrom(typeof(T));
    }

    private RibbonContainerViewModel TryGetExistingTabForViewModelType()
    {
        // A missing active item or item list yields null, so a new tab is created.
        return ShellViewModel.ActiveItem?.Items?.FirstOrDefault(t => t.ChildViewModel is T);
    }

    public override void ShowViewModel(RibbonContainerViewModel viewModel)
    {
        ShellViewModel.ActiveItem.ActivateItem(viewModel);
    }
}
