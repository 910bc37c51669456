/*
 * The data for pasting a global define: the name as pasted, the name it resolved to, and the
 * value, description, reference, sort order and category to store.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines
{
    [ProtoContract]
    [DataContract]
    public class GlobalDefinePasteRequestDto
    {
        [DataMember, ProtoMember(1)]
        public string PastedName { get; set; }

        [DataMember, ProtoMember(2)]
        public string ResolvedName { get; set; }

        [DataMember, ProtoMember(3)]
        public decimal Value { get; set; }

        [DataMember, ProtoMember(4)]
        public string Description { get; set; }

        [DataMember, ProtoMember(5)]
        public string Reference { get; set; }

        [DataMember, ProtoMember(6)]
        public int SortOrder { get; set; }

        /// <summary>
        /// Category keeps tag 9, the same number it has in GlobalDefineDto, even though this type
        /// has no tags 7 or 8.
        /// </summary>
        [DataMember, ProtoMember(9)]
        public string Category { get; set; }
    }
}
