using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// Keeps the layout of a screen that has user settings (IHaveWindowSpecificUserSettings) in the
    /// user settings' layout store, one layout per [ViewId]. Opening the screen hands it its stored
    /// layout, or its default one when none is stored or the stored one was saved for another
    /// version of the view, and asks the screen's scope to rebuild its dynamic columns from it.
    /// Closing the screen has the screen and its scope write their state into the layout, which
    /// then replaces the stored one. Screens without user settings or without a view id are left
    /// alone.
    /// </summary>
    public class ViewModelUserSettingsManager : IViewModelUserSettingsManager
    {
        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly IClientEventBroker _clientEventBroker;

        public ViewModelUserSettingsManager(IUserSettingsProvider userSettingsProvider, IClientEventBroker clientEventBroker)
        {
            _userSettingsProvider = userSettingsProvider;
            _clientEventBroker = clientEventBroker;
        }

        public void InitializeSavedLayout(ViewModel viewModel)
        {
            var viewId = viewModel?.GetViewId();
            if (!(viewModel is IHaveWindowSpecificUserSettings userSettings) || !viewId.HasValue)
            {
                return;
            }

            var layout = GetLayout(_userSettingsProvider.GetSetting(s => s.Layouts), userSettings, viewId.Value);
            userSettings.InitializeWindowSpecificUserSettings(layout);
            _clientEventBroker.PublishClientRequest(new RestoreDynamicColumnsClientRequest(viewModel.LockScope, layout), false);
        }

        public void StoreSavedLayout(ViewModel viewModel)
        {
            var viewId = viewModel?.GetViewId();
            // Until the screen has applied its settings, its layout is not the user's and must not
            // overwrite the stored one.
            if (!(viewModel is IHaveWindowSpecificUserSettings userSettings) || !viewId.HasValue || !userSettings.UserSettingsInitialised)
            {
                return;
            }

            var layouts = _userSettingsProvider.GetSetting(s => s.Layouts);
            var layout = userSettings.StoreWindowSpecificUserSettings(GetLayout(layouts, userSettings, viewId.Value));
            if (layout == null)
            {
                return;
            }

            layout.ViewId = viewId.Value;
            _clientEventBroker.PublishClientRequest(new StoreDynamicColumnsClientRequest(viewModel.LockScope, layout), false);

            layouts.AddLayoutForViewId(viewId.Value, layout, overwriteExisting: true);
            _userSettingsProvider.StoreSetting(s => s.Layouts, layouts);
        }

        /// <summary>
        /// The stored layout of the view, or the screen's default one when none is stored or the
        /// stored one was saved for another version of the view.
        /// </summary>
        private static IViewLayoutModel GetLayout(LayoutStore layouts, IHaveWindowSpecificUserSettings userSettings, System.Guid viewId)
        {
            var defaultLayout = userSettings.CreateDefaultLayoutModel(viewId);
            var storedLayout = layouts.GetLayoutForViewId(viewId);
            return storedLayout != null && storedLayout.VersionNumber == defaultLayout.VersionNumber
                ? storedLayout
                : defaultLayout;
        }
    }
}
