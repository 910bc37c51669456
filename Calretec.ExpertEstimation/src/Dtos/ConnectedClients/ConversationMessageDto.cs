using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// A message of a conversation as stored and sent to clients, with whether the recipient has
    /// seen it. IsDateSeparator marks an entry that only separates the messages of two days.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ConversationMessageDto : ConversationMessageDtoBase
    {
        [DataMember]
        [ProtoMember(1)]
        public bool Seen { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool IsDateSeparator { get; set; }
    }
}
