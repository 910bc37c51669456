/*
 * Converts the ServerLookups entity, which holds the currency lookup table, to and from a
 * protobuf-net surrogate with four tagged values. Null maps to null in both directions, and the
 * nested table travels as its own surrogate. On the way back, the constructor takes only the table
 * and the schema version, and Id and Version are set by an object initializer afterwards.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract(SkipConstructor = false)]
    public class ServerLookupsSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public CurrencyLookupTableSurrogate CurrencyLookupTable { get; }

        [ProtoMember(3)]
        public int Version { get; }

        [ProtoMember(4)]
        public int SchemaVersion { get; }

        /// <summary>
        /// Sets nothing, so after deserialization any tag absent from the message leaves its
        /// property at the default, with CurrencyLookupTable null and the numbers at zero.
        /// </summary>
        public ServerLookupsSurrogate()
        {
        }

        public ServerLookupsSurrogate(
            Guid id,
            CurrencyLookupTableSurrogate currencyLookupTable,
            int version,
            int schemaVersion)
        {
            Id = id;
            CurrencyLookupTable = currencyLookupTable;
            Version = version;
            SchemaVersion = schemaVersion;
        }

        public static implicit operator ServerLookupsSurrogate(ServerLookups value)
        {
            return value == null
                ? null
                : new ServerLookupsSurrogate(
                    value.Id,
                    value.CurrencyLookupTable,
                    value.Version,
                    value.SchemaVersion);
        }

        public static implicit operator ServerLookups(ServerLookupsSurrogate value)
        {
            return value == null
                ? null
                : new ServerLookups(
                    value.CurrencyLookupTable,
                    value.SchemaVersion)
                {
                    Id = value.Id,
                    Version = value.Version
                };
        }
    }
}
