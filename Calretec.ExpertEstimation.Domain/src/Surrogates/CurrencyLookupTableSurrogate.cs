/*
 * Carries a currency lookup table, its entries plus a published date string, as a protobuf-net
 * contract. Each conversion builds a new list by passing every entry through the
 * CurrencyEntrySurrogate operators, so entry order is kept, and a null table maps to null.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CurrencyLookupTableSurrogate
    {
        [ProtoMember(1)]
        public List<CurrencyEntrySurrogate> CurrencyEntries { get; }

        /// <summary>
        /// Kept as a string, so the date text passes through both conversions unparsed and
        /// unchecked.
        /// </summary>
        [ProtoMember(2)]
        public string PublishedDate { get; }

        public CurrencyLookupTableSurrogate()
        {
            // Empty list so an instance created without arguments converts to a table with no
            // entries rather than failing on enumeration.
            CurrencyEntries = new List<CurrencyEntrySurrogate>();
        }

        public CurrencyLookupTableSurrogate(List<CurrencyEntrySurrogate> currencyEntries, string publishedDate)
        {
            CurrencyEntries = currencyEntries;
            PublishedDate = publishedDate;
        }

        public static implicit operator CurrencyLookupTableSurrogate(CurrencyLookupTable value)
        {
            return value == null ? null : new CurrencyLookupTableSurrogate(value.CurrencyEntries.Select(i => (CurrencyEntrySurrogate) i).ToList(), value.PublishedDate);
        }

        public static implicit operator CurrencyLookupTable(CurrencyLookupTableSurrogate value)
        {
            return value == null ? null : new CurrencyLookupTable(value.CurrencyEntries.Select(i => (CurrencyEntry) i).ToList(), value.PublishedDate);
        }
    }
}
