/*
 * Holds one currency's country name, currency name and code, settable only inside the class.
 * Instances are created either empty or through the three-argument constructor, which Json.NET
 * uses when deserializing. Protobuf-net serialization goes through a surrogate type.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate
{
    [ProtoContract(Surrogate=typeof(CurrencyEntrySurrogate))]
    public class CurrencyEntry : IGetPersisted
    {
        public CurrencyEntry() { }

        [JsonConstructor]
        public CurrencyEntry( string countryName, string currencyName, string currencyCode )
        {
            CountryName = countryName;
            CurrencyName = currencyName;
            CurrencyCode = currencyCode;
        }

        public string CountryName { get; private set; }

        public string CurrencyName { get; private set; }

        public string CurrencyCode { get; private set; }
    }
}
