using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Features.Conversations;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class ConnectedUsersQueryService
    {
        private readonly IConnectedClientManager _connectedClientManager;
    }
}
