using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Infrastructure.Utils;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using SLog = Serilog.Log;

namespace Calretec.ExpertEstimation.Server.Features.Messaging
{
    partial class ConnectedClientManager : IConnectedClientManager
    {
        private readonly ConcurrentDictionary<int, IConnectedClient> _connectedClients;
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
        private readonly Lazy<ILockManager> _lockManager;
    }
}
