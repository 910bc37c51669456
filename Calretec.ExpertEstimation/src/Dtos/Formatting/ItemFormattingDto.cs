/*
 * Holds per-item text styling (bold, italics, underline) and an optional highlight colour, and can
 * be cloned.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Formatting
{
    [DataContract]
    [ProtoContract]
    public sealed class ItemFormattingDto : ICloneable
    {
        [DataMember]
        [ProtoMember(1)]
        public bool IsBold { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool IsItalics { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public bool IsUnderlined { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public SerializableColor Highlight { get; set; }

        /// <summary>
        /// The three flags are copied, but the clone shares the same Highlight instance. Changing
        /// A, R, G or B on the clone's Highlight therefore also changes the original's.
        /// </summary>
        public object Clone()
        {
            return new ItemFormattingDto
            {
                Highlight = this.Highlight,
                IsBold = this.IsBold,
                IsItalics = this.IsItalics,
                IsUnderlined = this.IsUnderlined
            };
        }
    }
}
