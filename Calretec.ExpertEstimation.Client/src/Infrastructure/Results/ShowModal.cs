/*
 * Shows a popup view model through the modal dialog provider and records the provider's answer.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

public class ShowModal<T> : ShowResult<T> where T : PopupViewModel
{
    public IModalDialogProvider ModalDialogProvider { get; set; }
    /// <summary>
    /// Null until ShowViewModel runs, and afterwards whatever nullable answer the provider
    /// returned.
    /// </summary>
    public bool? Success { get; private set; }

    public ShowModal(Action<T> initAction, params object[] viewModelParameters) : base(initAction, viewModelParameters)
    {
        SuppressOnCompleted = true;
    }

    public override void ShowViewModel(RibbonContainerViewModel viewModel)
    {
        // The as cast passes null to the provider if the child is not a T.
        Success = ModalDialogProvider.ShowModal(viewModel.ChildViewModel as T);
    }
}
