using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Calretec.ExpertEstimation.WebServices;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Adds to every request the context headers the server reads (namespace "Calretec"): the
    /// Windows user name, the client id and token once the client has registered, the open project,
    /// the signed-in user's id and a new correlation id.
    /// </summary>
    public class ContextHeadersInspector : IClientMessageInspector
    {
        private readonly Lazy<ICurrentProject> _currentProject;
        private readonly Lazy<ICurrentUser> _currentUser;

        /// <summary>
        /// Both are read per request, not at construction, since they change during the session.
        /// </summary>
        public ContextHeadersInspector(Lazy<ICurrentProject> currentProject, Lazy<ICurrentUser> currentUser)
        {
            _currentProject = currentProject;
            _currentUser = currentUser;
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            var headers = request.Headers;
            headers.Add(MessageHeader.CreateHeader(Headers.Username, Headers.Namespace, Environment.UserName));

            var currentProject = _currentProject.Value;
            if (currentProject.ClientId.HasValue)
            {
                headers.Add(MessageHeader.CreateHeader(Headers.ClientId, Headers.Namespace, currentProject.ClientId));
                headers.Add(MessageHeader.CreateHeader(Headers.ClientToken, Headers.Namespace, currentProject.ClientToken));
            }

            if (currentProject.Id.HasValue)
            {
                headers.Add(MessageHeader.CreateHeader(Headers.CurrentProject, Headers.Namespace, currentProject.Id));
            }

            var userId = _currentUser.Value.UserId;
            if (userId != Guid.Empty)
            {
                headers.Add(MessageHeader.CreateHeader(Headers.UserId, Headers.Namespace, userId));
            }

            headers.Add(MessageHeader.CreateHeader(Headers.RequestCorrelationId, Headers.Namespace, Guid.NewGuid()));

            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }
    }
}
