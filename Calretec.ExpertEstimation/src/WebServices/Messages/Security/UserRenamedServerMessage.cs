using System.Runtime.Serialization;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.WebServices.Messages.Security
{
    /// <summary>
    /// Message to trigger when a User is being renamed or has been renamed on the Server.
    /// The new UserName is send with this message.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UserRenamedServerMessage : Message
    {
        /// <summary>
        /// Public for the serializers; the private setters are filled by them.
        /// </summary>
        public UserRenamedServerMessage() { }

        public UserRenamedServerMessage(Guid userId, string newUsername)
        {
            UserId = userId;
            // Only the id and the new name are sent, not the old name.
            NewUsername = newUsername;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid UserId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public string NewUsername { get; private set; }
    }
}
