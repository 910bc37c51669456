using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class ConnectedUsersModule
    {
        private readonly IConnectedClientManager _connectedClientManager;
    }
}
