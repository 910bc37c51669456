/*
 * Builds the per-call request context for a WCF service operation from custom message headers in
 * the "Calretec" namespace. The constructor reads the username, client id and token, current
 * project, user id and correlation id once, and the properties expose them afterwards. Outside an
 * operation, where OperationContext.Current is null, every value keeps its default. A known client
 * whose stored token differs from the token sent aborts construction with
 * ClientIdTokenMismatchException.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.Infrastructure.Exceptions;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public class CurrentContext : ICurrentContext
    {
        private readonly int? _clientId;
        private readonly Guid? _projectId;
        private string _action;

        public CurrentContext(IConnectedClientManager connectedClientManager)
        {
            var context = OperationContext.Current;
            if (context is null)
            {
                return;
            }

            // IncomingMessageHeaders: Mono's WCF leaves RequestContext empty on net.tcp.
            var headers = context.IncomingMessageHeaders;

            // Each header is tested for presence before GetHeader, because
            // MessageHeaders.GetHeader throws when the named header is absent; a missing header
            // just leaves its value unset.
            if (headers.Any(h => h.Name == "Username" && h.Namespace == "Calretec"))
            {
                Username = headers.GetHeader<string>("Username", "Calretec");
            }

            IConnectedClient connectedClient = null;
            string clientToken;
            if (headers.Any(h => h.Name == "ClientId" && h.Namespace == "Calretec"))
            {
                _clientId = headers.GetHeader<int?>("ClientId", "Calretec");
                if (_clientId != null)
                {
                    // A client id the manager does not know leaves connectedClient null, so the
                    // token comparison below is skipped and only known clients are checked. A
                    // request carrying ClientId must also carry ClientToken, since that header is
                    // read with no presence test.
                    connectedClientManager.TryGetClient(_clientId.Value, out connectedClient);
                    clientToken = headers.GetHeader<string>("ClientToken", "Calretec");
                    if (connectedClient != null && connectedClient.Token != clientToken)
                    {
                        throw new ClientIdTokenMismatchException();
                    }
                }
            }

            if (headers.Any(h => h.Name == "CurrentProject" && h.Namespace == "Calretec"))
            {
                _projectId =
                    headers.GetHeader<Guid?>("CurrentProject", "Calretec");
            }

            if (headers.Any(h => h.Name == "UserId" && h.Namespace == "Calretec"))
            {
                UserId = headers.GetHeader<Guid>("UserId", "Calretec");
            }

            if (headers.Any(h => h.Name == "RequestCorrelationId" && h.Namespace == "Calretec"))
            {
                CorrelationId =
                    headers.GetHeader<Guid>("RequestCorrelationId", "Calretec");
            }

            _action = headers.Action;

            Log.Debug(
                "[CCX] - Create Context - {operationContract} from userId {userId} - [Correlation:{correlationId}, ProjectId:{projectId}, Username:{userName}, ClientId:{clientId}]",
                headers.Action, UserId, CorrelationId, _projectId ?? Guid.Empty, Username,
                _clientId.HasValue ? _clientId.ToString() : "<none>");
        }

        public bool HasProjectId => _projectId.HasValue;
        public string Username { get; }
        public Guid UserId { get; set; }
        public Guid CorrelationId { get; }
        /// <summary>
        /// Reading ProjectId or ClientId when its header was absent throws instead of returning a
        /// default, so callers that can run without a project should check HasProjectId first.
        /// </summary>
        public Guid ProjectId => _projectId ?? throw new ProjectRequiredException();
        public int ClientId => _clientId ?? throw new ClientIdRequiredException();
    }
}
