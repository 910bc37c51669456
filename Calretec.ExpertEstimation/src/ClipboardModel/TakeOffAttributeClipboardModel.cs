/*
 * Carries a take-off attribute's id, name, description and sort order. It can be serialized by
 * DataContractSerializer through DataMember and by protobuf-net through numbered ProtoMember
 * fields.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TakeOffAttributeClipboardModel : IAmAClipboardModel
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public int SortOrder { get; set; }
    }
}
