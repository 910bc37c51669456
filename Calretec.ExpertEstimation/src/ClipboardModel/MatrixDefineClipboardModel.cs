/*
 * Clipboard record for one matrix define: a name, a description, a decimal value and a sort order,
 * each with a protobuf field number and a DataMember so both serializers round-trip it.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class MatrixDefineClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal Value { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int SortOrder { get; set; }
    }
}
