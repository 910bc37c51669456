/*
 * Carries one country and currency row as a protobuf-net contract and converts it to and from the
 * domain CurrencyEntry; both operators return null for null input and otherwise copy the three
 * strings in the order country name, currency name, currency code.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CurrencyEntrySurrogate
    {
        [ProtoMember(1)]
        public string CountryName { get; }

        [ProtoMember(2)]
        public string CurrencyName { get; }

        /// <summary>
        /// All three fields are strings, so swapping constructor arguments would still compile yet
        /// store values in the wrong fields.
        /// </summary>
        [ProtoMember(3)]
        public string CurrencyCode { get; }

        public CurrencyEntrySurrogate()
        {
        }
        
        public CurrencyEntrySurrogate(string countryName, string currencyName, string currencyCode)
        {
            CountryName = countryName;
            CurrencyName = currencyName;
            CurrencyCode = currencyCode;
        }

        public static implicit operator CurrencyEntrySurrogate(CurrencyEntry value)
        {
            return value == null ? null : new CurrencyEntrySurrogate(value.CountryName, value.CurrencyName, value.CurrencyCode);
        }

        public static implicit operator CurrencyEntry(CurrencyEntrySurrogate value)
        {
            return value == null ? null : new CurrencyEntry(value.CountryName, value.CurrencyName, value.CurrencyCode);
        }
    }
}
