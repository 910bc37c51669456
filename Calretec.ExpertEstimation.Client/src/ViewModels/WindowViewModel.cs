using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels
{
    /// <summary>
    /// Base of the screens shown as their own window (tab) in the workspace, such as the to-do
    /// list and the take-off sets.
    /// </summary>
    public abstract class WindowViewModel : ViewModel
    {
        protected WindowViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
        }
    }
}
