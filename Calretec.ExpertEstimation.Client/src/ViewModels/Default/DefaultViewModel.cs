using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Default
{
    /// <summary>
    /// A screen with no content of its own: it is shown through the default view (Views.Default),
    /// which names the screen's type, as every screen without a view of its own is.
    /// </summary>
    public class DefaultViewModel : ViewModel
    {
        public DefaultViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Default";
        }

        public override void PopulateData()
        {
            IsReady = true;
        }
    }
}
