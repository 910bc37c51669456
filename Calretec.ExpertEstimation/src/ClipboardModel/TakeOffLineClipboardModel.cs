/*
 * Captures one take-off line for the clipboard: its number, comment, formula, define, unit, text
 * styling and highlight, plus its attribute values as an array. DataContractSerializer and
 * protobuf-net both see the same ten members.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TakeOffLineClipboardModel : IAmAClipboardModel
    {
        public TakeOffLineClipboardModel()
        {
            // An empty array rather than null, so a line without attributes can be enumerated
            // directly.
            Attributes = new TakeOffLineAttributeClipboardModel[0];
        }

        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Comment { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Formula { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Define { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the constructor's empty array with the
        /// deserialized items instead of appending to it.
        /// </summary>
        [DataMember]
        [ProtoMember(5, OverwriteList = true)]
        public TakeOffLineAttributeClipboardModel[] Attributes { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public bool IsBold { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public bool IsUnderlined { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public bool IsItalics { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public string Highlight { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public string Unit { get; set; }
    }
}
