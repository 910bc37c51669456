/*
 * Flat protobuf-net record for one global define: a name, a description, a decimal value, a
 * reference and a category, each identified on the wire by its field number.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [Serializable]
    public class GlobalDefineClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string Description { get; set; }

        [ProtoMember(3)]
        public decimal Value { get; set; }

        [ProtoMember(4)]
        public string Reference { get; set; }

        /// <summary>
        /// Field number 9, not 5: numbers 5 to 8 are unused here, and readers match values by
        /// number, so changing it would break payloads already written.
        /// </summary>
        [ProtoMember(9)]
        public string Category { get; set; }
    }
}
