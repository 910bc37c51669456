/*
 * Clipboard record for one line of a metric calculation sheet: a line number, a description,
 * formula text, referenced defines keyed by string, a project id, text styling flags and a
 * highlight string. Data contract Order values equal the protobuf field numbers, so both
 * serializers order the members the same way.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class MetricCalculationSheetLineClipboardModel : IAmAClipboardModel
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public int LineNumber { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public string Description { get; set; }

        [DataMember(Order = 3)]
        [ProtoMember(3)]
        public string Formula { get; set; }

        [DataMember(Order = 4)]
        [ProtoMember(4)]
        public Dictionary<string, ReferencedDefineClipboardModel> ReferencedDefines { get; set; }

        [DataMember(Order = 5)]
        [ProtoMember(5)]
        public Guid ProjectId { get; set; }

        [DataMember(Order = 6)]
        [ProtoMember(6)]
        public bool IsItalics { get; set; }

        [DataMember(Order = 7)]
        [ProtoMember(7)]
        public bool IsBold { get; set; }
        
        [DataMember(Order = 8)]
        [ProtoMember(8)]
        public bool IsUnderlined { get; set; }
        
        [DataMember(Order = 9)]
        [ProtoMember(9)]
        public string Highlight { get; set; }

        /// <summary>
        /// Starts ReferencedDefines as an empty dictionary so a new line can record defines without
        /// a null check.
        /// </summary>
        public MetricCalculationSheetLineClipboardModel()
        {
            ReferencedDefines = new Dictionary<string, ReferencedDefineClipboardModel>();
        }
    }
}
