using System;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure.Services;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using Serilog.Events;
using Calretec.ExpertEstimation.Dtos.ServerOptions;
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
