/*
 * Base class for popup view models that keep per-window user settings. It requires subclasses to
 * build a default layout model for a view id. It also provides initialise and store hooks that
 * subclasses can override, and a flag that raises a change notification once the initialise hook
 * has run.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.Security;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public abstract class PopupWithUserSettingsViewModel : PopupViewModel, IHaveWindowSpecificUserSettings
    {

        #region Fields
        private bool _userSettingsInitialised;
        #endregion //Fields

        #region Properties
        public bool UserSettingsInitialised
        {
            get => _userSettingsInitialised;

            private set
            {
                // Skipping an unchanged value means repeated initialise calls raise no further
                // property-change notification.
                if (Equals(_userSettingsInitialised, value))
                {
                    return;
                }

                _userSettingsInitialised = value;

                NotifyOfPropertyChange(() => UserSettingsInitialised);
            }
        }
        #endregion //Properties

        public abstract IViewLayoutModel CreateDefaultLayoutModel(Guid viewId);

        #region Constructors
        protected PopupWithUserSettingsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
        }
        #endregion //Constructors

        #region Methods
        /// <summary>
        /// An override that skips this base call leaves UserSettingsInitialised false.
        /// </summary>
        public virtual void InitializeWindowSpecificUserSettings(IViewLayoutModel model)
        {
            UserSettingsInitialised = true;
        }

        /// <summary>
        /// The base version adds nothing, so the caller gets back the same model it passed in.
        /// </summary>
        public virtual IViewLayoutModel StoreWindowSpecificUserSettings(IViewLayoutModel model)
        {
            return model;
        }
        #endregion //Methods
    }
}
