/*
 * Gives ConnectedUsersQueryService a readonly connected-client manager field, which only a
 * constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class ConnectedUsersQueryService
    {
        private readonly IConnectedClientManager _connectedClientManager;
    }
}
