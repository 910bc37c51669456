using Calretec.ExpertEstimation.Domain.Massaging;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class ConnectedUsersModule
    {
        private readonly IConnectedClientManager _connectedClientManager;
    }
}
