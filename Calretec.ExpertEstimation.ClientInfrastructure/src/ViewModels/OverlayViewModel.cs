/*
 * Hosts a single view model inside a Caliburn conductor and mirrors that model's display name.
 * When the hosted view attaches, the saved layout is restored through the settings manager. When
 * the item is deactivated, the layout is stored and the overlay closes itself. It tracks offline
 * and online client messages in IsOffline, and it hands project closing to the injected command.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
	public class OverlayViewModel : Conductor<ViewModel>,
                                    IHandle<OfflineClientMessage>,
                                    IHandle<OnlineClientMessage>
    {
        private readonly IViewModelUserSettingsManager _viewModelUserSettingsManager;
        /// <summary>
        /// The command is only run through CloseProject, after its CanExecute check passes.
        /// </summary>
        private readonly CloseProjectCommand _closeProject;

        public OverlayViewModel(IViewModelUserSettingsManager viewModelUserSettingsManager, CloseProjectCommand closeProject)
		{
		    _viewModelUserSettingsManager = viewModelUserSettingsManager;
		    _closeProject = closeProject;
		}

        private ViewModel _viewModel;
        public ViewModel ViewModel
        {
            get { return _viewModel; }
            private set
            {
                // Reference equality means that assigning the same instance again raises no change
                // notification.
                if (ReferenceEquals(_viewModel, value)) return;
                _viewModel = value;
                NotifyOfPropertyChange();
            }
        }

        private bool _isOffline;
        public bool IsOffline
        {
            get { return _isOffline; }
            private set
            {
                if (Equals(_isOffline, value)) return;
                _isOffline = value;
                NotifyOfPropertyChange();
            }
        }

		/// <summary>
		/// The caller supplies the model to host. The overlay's title is copied from the model once
		/// and does not follow later changes.
		/// </summary>
		public void SetupViewModel(ViewModel model)
		{
			ViewModel = model;
            DisplayName = model.DisplayName;
		    // The handler is subscribed before ActivateItem so the view is caught when it
		    // attaches. InitializeSavedLayout unsubscribes itself, so the layout is restored only
		    // once per setup.
		    ViewModel.ViewAttached += InitializeSavedLayout;
            ActivateItem(model);
            // Showing a new model resets any offline flag left from an earlier message.
            IsOffline = false;
        }

        public void ResetViewModel()
        {
            ViewModel = null;
        }

        private void InitializeSavedLayout(object sender, ViewAttachedEventArgs e)
        {
            // ResetViewModel may have cleared the model before the view attached, and then there
            // is no layout to restore.
            if (ViewModel == null)
            {
                return;
            }
            _viewModelUserSettingsManager.InitializeSavedLayout(ViewModel);
            ViewModel.ViewAttached -= InitializeSavedLayout;
        }

        /// <summary>
        /// Closing is decided by the hosted item. With no active item, closing is allowed straight
        /// away.
        /// </summary>
        public override void CanClose(Action<bool> callback)
        {
            if (ActiveItem != null)
            {
                ActiveItem.CanClose(callback);
            }
            else
            {
                callback(true);
            }
        }

        public void CloseProject()
        {
            // The command gets a null parameter, and it runs only when CanExecute allows it.
            if (_closeProject.CanExecute(null))
            {
                _closeProject.Execute(null);
            }
        }

        public override void DeactivateItem(ViewModel item, bool close)
        {
            // The layout is stored before the base deactivation runs, while the model is still
            // referenced. This is skipped once ResetViewModel has cleared it.
            if (ViewModel != null)
            {
                _viewModelUserSettingsManager.StoreSavedLayout(ViewModel);
            }
            base.DeactivateItem(item, close);

            try
            {
                // Deactivating the hosted item also closes this overlay, with the answer a popup
                // dialog closed with (Caliburn's conductor does not pass it on).
                TryClose((item as PopupViewModel)?.CompletedSuccessfully);
            }
            catch (Exception)
            {
                // It is ok, it seems that the item was closed already provided by tryclose
                // so just ignore this
            }
            
        }
        
        public void Handle(OfflineClientMessage message)
        {
            IsOffline = true;
        }

        public void Handle(OnlineClientMessage message)
        {
            IsOffline = false;
            NotifyOfPropertyChange(() => IsOffline);
        }
    }
}
