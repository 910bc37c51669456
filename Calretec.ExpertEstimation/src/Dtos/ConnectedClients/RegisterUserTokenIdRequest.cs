using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Registers the calling client as a session of the user with these details.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RegisterUserTokenIdRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public RegisterUserDetailsConnectedDto UserRegistrationInformation { get; set; }
    }
}
