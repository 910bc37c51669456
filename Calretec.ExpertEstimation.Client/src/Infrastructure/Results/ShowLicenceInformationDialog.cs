/*
 * Shows the licensing view model as a dialog inside an overlay window, instead of displaying the
 * ribbon container. ShowViewModel resolves an OverlayViewModel, gives it the container's child and
 * shows it through WindowManager, so both injected properties must be set before execution.
 */
using System;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Licencing;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using IWindowManager = Caliburn.Micro.IWindowManager;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

public class ShowLicenceInformationDialog : ShowResult<LicencingViewModel>
{
    public IWindowManager WindowManager { get; set; }
    public IComponentContext ComponentContext { get; set; }

    public ShowLicenceInformationDialog(Action<LicencingViewModel> initAction) : base(initAction)
    {
        SuppressOnCompleted = true;
    }


    public override void ShowViewModel(RibbonContainerViewModel viewModel)
    {
        var window = ComponentContext.Resolve<OverlayViewModel>();
        // The as cast yields null if the child is not a LicencingViewModel.
        window.SetupViewModel(viewModel.ChildViewModel as LicencingViewModel);
        WindowManager.ShowDialog(window);
    }
}
