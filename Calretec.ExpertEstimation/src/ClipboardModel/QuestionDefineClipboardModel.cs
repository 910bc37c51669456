/*
 * Carries one question-style define for the clipboard: its order number, name, prompt text, an
 * optional answer value, a default, and optional decimal-place and minimum and maximum limits.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class QuestionDefineClipboardModel: IAmAClipboardModel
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
        /// Value is nullable while DefaultValue is not, so an absent answer reads as null while the
        /// default still holds a number. Nothing in this class clamps Value to MinValue and
        /// MaxValue or rounds it to DecimalPlaces.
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
