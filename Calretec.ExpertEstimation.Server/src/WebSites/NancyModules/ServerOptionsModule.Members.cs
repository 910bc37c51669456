using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Massaging;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class ServerOptionsModule
    {
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly ISendTestMessages _testMessageSender;
        private readonly IUnitOfWork _unitOfWork;
    }
}
