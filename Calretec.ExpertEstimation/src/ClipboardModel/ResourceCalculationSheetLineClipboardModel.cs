/*
 * One line of a calculation sheet: its number, description, an optional value, a formula string
 * and the defines it references, keyed by string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ResourceCalculationSheetLineClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal? Value { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Formula { get; set; }

        /// <summary>
        /// Created without a comparer, so key lookups are ordinal and case-sensitive, and two keys
        /// that differ only in case are separate entries.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public Dictionary<string, ReferencedDefineClipboardModel> ReferencedDefines { get; set; }
        
        public ResourceCalculationSheetLineClipboardModel()
        {
            ReferencedDefines = new Dictionary<string, ReferencedDefineClipboardModel>();
        }
    }
}
