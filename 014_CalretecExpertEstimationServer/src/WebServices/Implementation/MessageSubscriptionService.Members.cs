using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;
using System;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation
{
    partial class MessageSubscriptionService
    {
        private readonly IConnectedClientManager _connectedClientManager;
    }
}
