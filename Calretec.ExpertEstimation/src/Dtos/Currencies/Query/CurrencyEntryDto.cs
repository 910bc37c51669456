/*
 * Describes one currency as three strings (country, currency name and code), marked for
 * protobuf-net, DataContract and runtime serialization.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Currencies.Query
{
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class CurrencyEntryDto
    {
        /// <summary>
        /// Protobuf field numbers 1 to 3 identify these members on the wire, so they must stay
        /// fixed once data is exchanged.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string CountryName { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string CurrencyName { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string CurrencyCode { get; set; }
    }
}
