/*
 * A global define as sent over the wire. It holds an id, a name, a description, a reference and a
 * decimal value; an optional spreadsheet id, named reference and spreadsheet value; and a category
 * and sort order for grouping.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class GlobalDefineDto
    {
        [DataMember, ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember, ProtoMember(2)]
        public string Name { get; set; }

        [DataMember, ProtoMember(3)]
        public string Description { get; set; }

        [DataMember, ProtoMember(4)]
        public string Reference { get; set; }

        /// <summary>
        /// Decimal keeps calvetro cost figures that binary floating point would round.
        /// </summary>
        [DataMember, ProtoMember(5)]
        public decimal Value { get; set; }

        [DataMember, ProtoMember(6)]
        public Guid SpreadsheetId { get; set; }

        [DataMember, ProtoMember(7)]
        public string SpreadsheetNamedReference { get; set; }

        /// <summary>
        /// Unlike Value, this is nullable, so a define with no spreadsheet value sends nothing for
        /// this field instead of a zero.
        /// </summary>
        [DataMember, ProtoMember(8)]
        public decimal? SpreadsheetValue { get; set; }

        [DataMember, ProtoMember(9)]
        public string Category { get; set; }

        /// <summary>
        /// Tags 1 to 10 fix the wire format. Renumbering any of them makes data serialized earlier
        /// read into the wrong properties.
        /// </summary>
        [DataMember, ProtoMember(10)]
        public int SortOrder { get; set; }
    }
}
