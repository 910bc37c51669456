/*
 * Holds take-off lines to insert again, each with its id, line number, comment, formula, define,
 * unit, attributes and formatting.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs
{
    [ProtoContract, DataContract]
    public class TakeOffReinsertModel
    {
        /// <summary>
        /// Starts as an empty list, so lines can be added without a null check.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<TakeOffLineReinsertModel> Lines { get; set; } = new List<TakeOffLineReinsertModel>();
    }

    [ProtoContract, DataContract]
    public class TakeOffLineReinsertModel
    {
        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(3), DataMember]
        public string Comment { get; set; }

        [ProtoMember(4), DataMember]
        public string Formula { get; set; }

        [ProtoMember(5), DataMember]
        public string Define { get; set; }

        /// <summary>
        /// Defaults to an empty array rather than null, though the setter can still assign null.
        /// </summary>
        [ProtoMember(6), DataMember]
        public TakeOffLineAttributeDto[] Attributes { get; set; } = Array.Empty<TakeOffLineAttributeDto>();

        [ProtoMember(7), DataMember]
        public ItemFormattingDto Formatting { get; set; }

        [ProtoMember(8), DataMember]
        public string Unit { get; set; }
    }
}
