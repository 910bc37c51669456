/*
 * Declares no members and has no project scope; only its type conveys the update.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Conversation
{
    [DataContract]
    [ProtoContract]
    public sealed class ConnectedUsersUpdatedMessage : Message
    {
    }
}
