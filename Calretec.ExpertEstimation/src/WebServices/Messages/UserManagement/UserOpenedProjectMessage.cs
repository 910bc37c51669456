/*
 * Reports that a user opened a project. It carries the user token id and the DTO of the connected
 * instance with that project open, and it derives from Message, so no project id is given to a
 * base.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.UserManagement
{
    [ProtoContract]
    [DataContract]
    public sealed class UserOpenedProjectMessage : Message
    {
        public UserOpenedProjectMessage()
        {
            ;
        }

        public UserOpenedProjectMessage(Guid userTokenId, ConnectedInstanceForMessagingDto instanceWithOpenedProjectDto)
        {
            UserTokenId = userTokenId;
            InstanceWithOpenedProjectDto = instanceWithOpenedProjectDto;
        }

        /// <summary>
        /// Public setters let both members be reassigned after construction.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid UserTokenId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public ConnectedInstanceForMessagingDto InstanceWithOpenedProjectDto { get; set; }
    }
}
