/*
 * Clipboard record for one matrix attribute: a name, a description, an attribute type enum and a
 * sort order, with protobuf field numbers and DataMember attributes on the same members.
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
    public class MatrixAttributeClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public MatrixAttributeType Type { get; set; }

        /// <summary>
        /// Integer sort position; nothing here checks it against other attributes.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public int SortOrder { get; set; }
    }
}
