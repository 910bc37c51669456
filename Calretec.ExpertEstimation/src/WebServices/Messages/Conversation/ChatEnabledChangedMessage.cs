/*
 * Declares no members and has no project scope, so only its type conveys the change.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Conversation
{
    [DataContract]
    [ProtoContract]
    public sealed class ChatEnabledChangedMessage : Message { }
}
