/*
 * Shows a snapshot of IConnectedClientManager.All sorted by client Id. PopulateData loads it once
 * and marks the screen ready, and Reload can be called again to refresh it. No change message is
 * handled here, so the list stays as loaded until Reload runs.
 */
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Debug
{
    /// <summary>
    /// Debug screen listing the clients connected to the open project, as the server last reported
    /// them to this client (IConnectedClientManager); Reload reads them again.
    /// </summary>
    [ViewId(ViewIdReference.CurrentConnectedClientsViewModelViewId)]
    public class CurrentConnectedClientsViewModel : ViewModel, IAmASingleInstance
    {
        private readonly IConnectedClientManager _connectedClientManager;

        public CurrentConnectedClientsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IConnectedClientManager connectedClientManager)
            : base(clientEventBroker, securityProvider)
        {
            _connectedClientManager = connectedClientManager;
            DisplayName = "Connected Clients";
        }

        public BindableCollection<ConnectedClientDto> ConnectedClients { get; } = new BindableCollection<ConnectedClientDto>();

        public override void PopulateData()
        {
            Reload();
            IsReady = true;
        }

        public void Reload()
        {
            // The clients are read and sorted into an array before Clear, so the collection is
            // rebuilt from one read; old rows are replaced, not merged.
            var clients = _connectedClientManager.All.OrderBy(c => c.Id).ToArray();
            ConnectedClients.Clear();
            ConnectedClients.AddRange(clients);
        }
    }
}
