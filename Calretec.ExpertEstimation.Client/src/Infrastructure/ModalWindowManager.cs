/*
 * Tracks the one modal window currently open together with its OverlayViewModel, so other code can
 * ask whether a modal is showing and reach its inner view model. Registering a new window replaces
 * the previous pair.
 */
using System;
using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public class ModalWindowManager : IModalWindowManager
    {
        private OverlayViewModel _currentViewModel;
        private Window _currentWindow;

        public bool HasCurrentModalViewModel => _currentViewModel != null;

        public void SetCurrentModalViewModel(Window window, object viewModel)
        {
            // The type pattern also fails for null, so a null view model throws here.
            if (viewModel is not OverlayViewModel overlayViewModel)
            {
                    throw new InvalidOperationException("Modal viewmodel must not be null and may only be of type OverlayViewModel.");
            }
            
            if (overlayViewModel.ViewModel == null)
            {
                throw new InvalidOperationException("OverlayViewModel must have its ViewModel property set.");
            }
            
            _currentViewModel = overlayViewModel;
            _currentWindow = window;
            
            // When the window closes, the overlay is reset and both fields are cleared, so
            // HasCurrentModalViewModel turns false without a separate unregister call.
            window.Closed += (sender, args) =>
            {
                overlayViewModel.ResetViewModel();
                _currentViewModel = null;
                _currentWindow = null;
            };
        }

        public ViewModel GetCurrentModalViewModel()
        {
            if (!HasCurrentModalViewModel) return null;
            return _currentViewModel.ViewModel;
        }

        public Window GetCurrentModalWindow()
        {
            return _currentWindow;
        }
    }
}
