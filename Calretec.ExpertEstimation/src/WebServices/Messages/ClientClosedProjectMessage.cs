using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// A message which notifies user they have closed a particular project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class ClientClosedProjectMessage : ProjectScopedMessage
    {
        #region Constructors

        /// <summary>
        /// Deserialization constructor. Guid.Empty is a placeholder until the serializer sets the
        /// project id.
        /// </summary>
        public ClientClosedProjectMessage() : base(Guid.Empty) { }

        /// <param name="clientId">The clientId to scope this message to.</param>
        /// <param name="projectId">The projectId to scope this message to.</param>
        public ClientClosedProjectMessage(int clientId, Guid projectId) : base(projectId)
        {
            // Setting ClientId scopes delivery to this one client instead of all clients.
            ClientId = clientId;
        }

        #endregion
    }
}
