/*
 * Clipboard record for one penalty rate classification: a name, a description and a decimal
 * factor, each with a protobuf field number and a DataMember attribute.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [Serializable]
    [DataContract]
    public class PenaltyRateClassificationClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Decimal keeps the factor calvetro.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public decimal Factor { get; set; }
    }
}
