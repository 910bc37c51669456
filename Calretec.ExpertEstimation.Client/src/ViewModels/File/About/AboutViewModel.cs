using System;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.About
{
    /// <summary>
    /// The About page of the File menu: its view shows the local welcome page shipped beside the
    /// program (Content\Html\Welcome\Index.html); the page itself holds no data.
    /// </summary>
    public class AboutViewModel : BackstageMenuViewModel
    {
        public AboutViewModel(IClientEventBroker clientEventBroker, AlertsViewModel alerts,
            IUserSettingsProvider userSettingsProvider, ISecurityProvider securityProvider)
            : base(clientEventBroker, alerts, userSettingsProvider, securityProvider)
        {
            DisplayName = "About";
            IsReady = true;
        }

        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            return null;
        }
    }
}
