/*
 * Reports that a user closed a project. It carries the user token id and the connected instance's
 * DTO with the project removed, and it is not project-scoped.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.UserManagement
{
    [ProtoContract]
    [DataContract]
    public sealed class UserClosedProjectMessage : Message
    {
        /// <summary>
        /// Parameterless form for serializers; it leaves the token id as Guid.Empty and the DTO as
        /// null.
        /// </summary>
        public UserClosedProjectMessage()
        {
            ;
        }

        public UserClosedProjectMessage(Guid userTokenId, ConnectedInstanceForMessagingDto instanceWithRemovedProjectDto)
        {
            UserTokenId = userTokenId;
            InstanceWithRemovedProject = instanceWithRemovedProjectDto;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid UserTokenId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public ConnectedInstanceForMessagingDto InstanceWithRemovedProject { get; set; }
    }
}
