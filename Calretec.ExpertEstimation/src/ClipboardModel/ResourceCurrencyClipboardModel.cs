/*
 * Stores a resource's currency against the project's base currency, with a conversion factor in
 * each direction.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ResourceCurrencyClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public string ProjectBaseCurrencyCode { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Both factors are stored independently; this class neither derives one from the other nor
        /// checks that they are reciprocal.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public decimal BaseCurrencyToCurrency { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal CurrencyToBaseCurrency { get; set; }
    }
}
