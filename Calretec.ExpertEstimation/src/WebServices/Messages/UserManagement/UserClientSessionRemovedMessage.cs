/*
 * Counterpart of the session-added message. It carries the user token id and the DTO of the
 * connected instance whose session was removed, with no project scope.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.UserManagement
{
    [ProtoContract]
    [DataContract]
    public sealed class UserClientSessionRemovedMessage : Message
    {
        public UserClientSessionRemovedMessage()
        {
        }

        /// <summary>
        /// Both members also have public setters, so they can be changed after construction.
        /// </summary>
        public UserClientSessionRemovedMessage(Guid userTokenId, ConnectedInstanceForMessagingDto removedInstanceDto)
        {
            UserTokenId = userTokenId;
            RemovedInstanceDto = removedInstanceDto;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid UserTokenId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public ConnectedInstanceForMessagingDto RemovedInstanceDto { get; set; }
    }
}
