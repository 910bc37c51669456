/*
 * Addresses one client by an integer client id and carries a connected instance's DTO, without any
 * project scope.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.UserManagement
{
    [ProtoContract]
    [DataContract]
    public sealed class UserClientTokenIdRequiredTargetedMessage : Message
    {
        public UserClientTokenIdRequiredTargetedMessage()
        {
        }

        /// <summary>
        /// ClientId is not declared in this class, so it comes from the Message base type. Only
        /// InstanceDto is a protobuf member here, under tag 1.
        /// </summary>
        public UserClientTokenIdRequiredTargetedMessage(int clientId, ConnectedInstanceForMessagingDto instanceDto)
        {
            ClientId = clientId;
            InstanceDto = instanceDto;
        }

        [DataMember]
        [ProtoMember(1)]
        public ConnectedInstanceForMessagingDto InstanceDto { get; set; }
    }
}
