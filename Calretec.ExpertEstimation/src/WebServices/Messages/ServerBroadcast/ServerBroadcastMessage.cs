using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ServerBroadcast
{
    /// <summary>
    /// Message to trigger when the Server has to broadcast a message to connected Clients.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class ServerBroadcastMessage : Message
    {
        /// <summary>
        /// Public parameterless constructor used by the serializers.
        /// </summary>
        public ServerBroadcastMessage() { }

        public ServerBroadcastMessage(string message, string contactDetails)
        {
            // Both strings are stored as given, and either may be null.
            Message = message;
            ContactDetails = contactDetails;
        }

        /// <summary>
        /// Contains the message that has to be broadcast between Clients.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Message { get; set; }

        /// <summary>
        /// Contains the contact details for the IT administrator to contact in case of server issues.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string ContactDetails { get; set; }
    }
}
