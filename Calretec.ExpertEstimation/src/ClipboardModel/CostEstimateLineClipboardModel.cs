/*
 * Carries one cost estimate line on the clipboard. It holds the line's name and position, its
 * nullable quantity, production, number and resource quantity, an optional resource link and a
 * formula. It also holds the exclusion flag, text formatting and tags, and the defines and matrix
 * item the line references. Because the numeric fields are nullable, an unset value stays distinct
 * from zero through serialization.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class CostEstimateLineClipboardModel : IAmAClipboardModel
    {
        public CostEstimateLineClipboardModel()
        {
            // ReferencedDefines starts as an empty dictionary, so code reading a freshly built
            // line needs no null check before looking up a define.
            ReferencedDefines = new Dictionary<string, ReferencedDefineClipboardModel>();
        }

        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal? Quantity { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal? Production { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public decimal? Number { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public decimal? ResourceQuantity { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public Guid? ResourceId { get; set; }

       [ProtoMember(8)]
        [DataMember]
        public string Formula { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public bool IsExcluded { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public Dictionary<string, ReferencedDefineClipboardModel> ReferencedDefines { get; set; }

        /// <summary>
        /// The matrix entry is identified by matrix name and item name rather than by a Guid.
        /// </summary>
        [ProtoMember(11)]
        [DataMember]
        public MatrixItemIdentifierClipboardModel MatrixItemIdentifier { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public string Highlight { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public bool IsBold { get; set; }

        [ProtoMember(14)]
        [DataMember]
        public bool IsUnderlined { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public bool IsItalics { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public string Tags { get; set; }

        [ProtoMember(17)]
        [DataMember]
        public Guid OriginalId { get; set; }
    }
}
