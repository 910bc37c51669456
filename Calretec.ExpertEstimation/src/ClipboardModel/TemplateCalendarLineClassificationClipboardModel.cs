/*
 * Pairs a classification name with its decimal value on one calendar line, as data-contract
 * members and protobuf fields 1 and 2.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TemplateCalendarLineClassificationClipboardModel : IAmAClipboardModel
    {
        [DataMember]
        [ProtoMember(1)]
        public string ClassificationName { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public decimal Value { get; set; }
    }
}
