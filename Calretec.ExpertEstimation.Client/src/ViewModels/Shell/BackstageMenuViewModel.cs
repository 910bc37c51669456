using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// Base of the pages of the File (backstage) menu, e.g. the new-project page: a window with
    /// user settings that shows the client's alerts and follows licence changes.
    /// </summary>
    public abstract class BackstageMenuViewModel : WindowWithUserSettingsViewModel,
        IHandle<LicenceInformationModelUpdatedClientMessage>
    {
        protected BackstageMenuViewModel(IClientEventBroker clientEventBroker, AlertsViewModel alerts,
            IUserSettingsProvider userSettingsProvider, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            Alerts = alerts;
            UserSettingsProvider = userSettingsProvider;
        }

        public AlertsViewModel Alerts { get; }

        protected IUserSettingsProvider UserSettingsProvider { get; }

        /// <summary>
        /// Closes the page with its tab (closing only the page would leave its tab open, empty); a
        /// page shown outside a tab closes by itself.
        /// </summary>
        protected void CloseWithItsTab(ITabManager tabManager)
        {
            if (Parent is RibbonContainerViewModel tab && tabManager != null)
            {
                tabManager.CloseTab(tab);
                return;
            }

            TryClose();
        }

        /// <summary>
        /// The licence (and so the edition) changed: what the page offers may change, so its
        /// read-only state is read again. Pages that offer edition-dependent choices add to this.
        /// </summary>
        public virtual void Handle(LicenceInformationModelUpdatedClientMessage message)
        {
            NotifyOfPropertyChange(nameof(IsReadOnly));
        }
    }
}
