/*
 * Base view model for windows that carry their own layout settings. Subclasses must build a
 * default layout model for a given view id. Applying settings marks the window as initialised and
 * raises a change notification. Storing settings returns the given model unchanged unless a
 * subclass overrides it.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.Client.ViewModels
{
    public abstract class WindowWithUserSettingsViewModel : WindowViewModel, IHaveWindowSpecificUserSettings
    {
        private bool _userSettingsInitialised;

        protected WindowWithUserSettingsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
        }

        public abstract IViewLayoutModel CreateDefaultLayoutModel(Guid viewId);

        /// <summary>
        /// Overrides should call this base so that UserSettingsInitialised becomes true, since
        /// nothing in this class sets it back to false.
        /// </summary>
        public virtual void InitializeWindowSpecificUserSettings(IViewLayoutModel model)
        {
            UserSettingsInitialised = true;
        }

        /// <summary>
        /// The default hands the model back untouched; overrides can write window state into it
        /// before returning.
        /// </summary>
        public virtual IViewLayoutModel StoreWindowSpecificUserSettings(IViewLayoutModel model)
        {
            return model;
        }

        public bool UserSettingsInitialised
        {
            get
            {
                return _userSettingsInitialised;
            }

            private set 
            {
                // Skipping an unchanged value means repeated initialisation raises no redundant
                // change notification.
                if (Equals(_userSettingsInitialised, value))
                {
                    return;
                }

                _userSettingsInitialised = value;
                NotifyOfPropertyChange(() => UserSettingsInitialised);
            }
        }
    }
}
