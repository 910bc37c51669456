/*
 * Announces a client session added for a user, carrying the user token id and the connected
 * instance's DTO. It derives from Message, so no project id is passed to a base.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.UserManagement
{
    [ProtoContract]
    [DataContract]
    public sealed class UserClientSessionAddedMessage : Message
    {
        /// <summary>
        /// Parameterless form for serializers; it leaves both members at their defaults.
        /// </summary>
        public UserClientSessionAddedMessage()
        {
        }

        public UserClientSessionAddedMessage(Guid userTokenId, ConnectedInstanceForMessagingDto addedInstanceDto)
        {
            UserTokenId = userTokenId;
            AddedInstanceDto = addedInstanceDto;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid UserTokenId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public ConnectedInstanceForMessagingDto AddedInstanceDto { get; set; }
    }
}
