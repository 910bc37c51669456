/*
 * Tells the users of a project that another client has it open, carrying that client's details in
 * a ConnectedClientDto. The project id goes through the base constructor, and Client is set
 * afterwards.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos.MessageSubscription;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// A message which notifies users another user is on a project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class ClientOpenedProjectMessage : ProjectScopedMessage
    {
        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public ConnectedClientDto Client { get; set; }

        #endregion

        #region Constructors

        public ClientOpenedProjectMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Client stays null until the caller assigns it.
        /// </summary>
        public ClientOpenedProjectMessage(Guid projectId) : base(projectId) { }

        #endregion
    }
}
