/*
 * Carries an alert text and its severity from the server. Unlike the project-scoped messages, it
 * derives from Message directly and passes no project id to a base.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class ServerAlertMessage : Message
    {
        public ServerAlertMessage()
        {
            ;
        }

        public ServerAlertMessage(string message, AlertSeverity alertSeverity)
        {
            Message = message;
            AlertSeverity = alertSeverity;
        }

        /// <summary>
        /// The setter is private, so only the constructor or a deserializer sets the text;
        /// AlertSeverity stays publicly settable.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Message { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public AlertSeverity AlertSeverity { get; set; }
    }
}
