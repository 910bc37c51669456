/*
 * Carries an estimate's question defines: a version hash for the list and, per define, an order
 * number, name, question text, an optional value, a default, and optional decimal places and
 * bounds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    [DataContract]
    public class QuestionDefineListDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int VersionHash { get; set; }
        /// <summary>
        /// OverwriteList makes deserialization replace the initializer's empty list rather than
        /// append to it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public List<QuestionDefineDto> QuestionDefines { get; set; } = new List<QuestionDefineDto>();
    }

    [ProtoContract]
    [DataContract]
    public class QuestionDefineDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int OrderNumber { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Question { get; set; }

        /// <summary>
        /// Value may be null, whereas DefaultValue always holds a number, zero if never set.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public decimal? Value { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public decimal DefaultValue { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public int? DecimalPlaces { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal? MinValue { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public decimal? MaxValue { get; set; }
    }
}
