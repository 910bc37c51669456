using System;
using System.Collections.Generic;
using System.Windows;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Shows view models as modal dialogs through the window manager, each inside an overlay (a
    /// popup view model gives its own window settings) and shows message boxes, always on the UI
    /// thread, and returns the answer.
    /// </summary>
    public class ModalDialogProvider : IModalDialogProvider
    {
        private readonly IWindowManager _windowManager;
        private readonly ILifetimeScope _lifetimeScope;

        public ModalDialogProvider(IWindowManager windowManager, ILifetimeScope lifetimeScope)
        {
            _windowManager = windowManager;
            _lifetimeScope = lifetimeScope;
        }

        public bool? ShowModal(object viewModel)
        {
            var settings = (viewModel as PopupViewModel)?.GetPopUpViewSettings() as IDictionary<string, object>;
            bool? result = null;
            Execute.OnUIThread(() =>
            {
                // As the licence dialog (ShowLicenceInformationDialog): the dialog goes into an
                // overlay, the only model the window manager shows modally.
                var overlay = _lifetimeScope.Resolve<OverlayViewModel>();
                overlay.SetupViewModel((ViewModel)viewModel);
                result = _windowManager.ShowDialog(overlay, null, settings);
            });
            return result;
        }

        /// <summary>
        /// Makes the view model from the container and lets the caller set it up before it is
        /// shown.
        /// </summary>
        public bool? ShowModal<TViewModel>(Action<TViewModel> configure)
        {
            var viewModel = _lifetimeScope.Resolve<TViewModel>();
            configure?.Invoke(viewModel);
            return ShowModal(viewModel);
        }

        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button = MessageBoxButton.OK,
            MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            var result = defaultResult;
            Execute.OnUIThread(() => result = MessageBox.Show(message, caption, button, image, defaultResult));
            return result;
        }
    }
}
