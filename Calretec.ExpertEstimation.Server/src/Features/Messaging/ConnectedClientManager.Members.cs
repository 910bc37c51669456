/*
 * Holds the connected client manager's shared state: its client table, project subscription
 * manager and lazily resolved lock manager.
 */
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using System;
using System.Collections.Concurrent;
using SLog = Serilog.Log;

namespace Calretec.ExpertEstimation.Server.Features.Messaging
{
    partial class ConnectedClientManager : IConnectedClientManager
    {
        /// <summary>
        /// Keyed by client id; concurrent because connects, disconnects and project changes can run
        /// at once.
        /// </summary>
        private readonly ConcurrentDictionary<int, IConnectedClient> _connectedClients;
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
        /// <summary>
        /// Lazy, so the lock manager is resolved only on the first release of a client's locks.
        /// </summary>
        private readonly Lazy<ILockManager> _lockManager;
    }
}
