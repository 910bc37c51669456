/*
 * Holds a take-off's identity and its lines for the clipboard, and works with both data-contract
 * and protobuf serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TakeOffClipboardModel : IAmAClipboardModel
    {
        public TakeOffClipboardModel()
        {
            // Lines starts as an empty list, so a new take-off can be filled without a null check.
            Lines = new List<TakeOffLineClipboardModel>();
            // Each new instance gets a fresh Guid, and assigning Id later replaces it.
            Id = Guid.NewGuid();
        }
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public List<TakeOffLineClipboardModel> Lines { get; set; }
    }
}
