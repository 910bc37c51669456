/*
 * Names a take-off define with its description and decimal value, mapped to data-contract members
 * and protobuf fields 1 to 3.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TakeOffDefineClipboardModel : IAmAClipboardModel
    {
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }
        /// <summary>
        /// Non-nullable, so an unset define carries zero.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal Value { get; set; }
    }
}
