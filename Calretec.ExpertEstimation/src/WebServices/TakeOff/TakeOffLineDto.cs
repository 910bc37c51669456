using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOff
{
    /// <summary>
    /// One line of a take-off: its define, formula, unit and comment, its formatting and the values of
    /// its take-off attributes.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffLineDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Comment { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Formula { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Define { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public ItemFormattingDto Formatting { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public TakeOffLineAttributeDto[] Attributes { get; set; } = Array.Empty<TakeOffLineAttributeDto>();

        /// <summary>
        /// The line's calculated total as the sender worked it out; null when the line has none.
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public decimal? Total { get; set; }
    }
}
