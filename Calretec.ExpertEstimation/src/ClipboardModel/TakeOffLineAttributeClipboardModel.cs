/*
 * Carries one attribute value on a take-off line: its id, its name and an optional decimal value.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TakeOffLineAttributeClipboardModel : IAmAClipboardModel
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so an attribute with no value stays distinct from one whose value is zero.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal? Value { get; set; }
    }
}
