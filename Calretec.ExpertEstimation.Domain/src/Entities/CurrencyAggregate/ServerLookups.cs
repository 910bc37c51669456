/*
 * Aggregate holding the currency lookup table and a schema version. The parameterless constructor
 * fixes Id to one well-known Guid and starts an empty table at version 1. The JSON constructor
 * stores the given table and version and does not set Id itself.
 */
using System;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;

using ProtoBuf;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate
{
    [ProtoContract(Surrogate = typeof(ServerLookupsSurrogate))]
    public class ServerLookups : Aggregate, ISystemAggregate
    {
        internal static readonly Guid KnownId = new Guid( "A003607B-D2AE-4B4E-8A72-2A0DE8A9E343" );

        public ServerLookups()
        {
            Id = KnownId;
            CurrencyLookupTable = new CurrencyLookupTable();
            SchemaVersion = 1;

        }

        [JsonConstructor]
        public ServerLookups(
            CurrencyLookupTable currencyLookupTable,
            int schemaVersion = 1
        )
        {
            // The table is kept exactly as passed, so a null argument stays null.
            CurrencyLookupTable = currencyLookupTable;
            SchemaVersion = schemaVersion;
        }

        public int SchemaVersion { get; set; }

        public CurrencyLookupTable CurrencyLookupTable { get; private set; }
    }
}
