/*
 * Keeps a list of currency entries and a published date string. The list can be filled at
 * construction or one entry at a time, and placeholder entries named with the unknown-currency
 * marker can be pruned by code. CurrencyEntries enumerates the live list, so later additions and
 * removals show through it.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using Newtonsoft.Json;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate
{
    [ProtoContract(Surrogate=typeof(CurrencyLookupTableSurrogate))]
    public class CurrencyLookupTable : IGetPersisted
    {
        private const string UnknownCurrencyName = "Unknown Currency";

        private readonly List<CurrencyEntry> _currencyEntries
            = new List<CurrencyEntry>();

        public CurrencyLookupTable() { }

        [JsonConstructor]
        public CurrencyLookupTable( IEnumerable<CurrencyEntry> currencyEntries,
                                    string publishedDate
        )
        {
            // A null sequence leaves the table empty instead of making AddRange throw.
            if( currencyEntries != null )
                _currencyEntries.AddRange( currencyEntries );

            PublishedDate = publishedDate;
        }

        public string PublishedDate { get; set; }

        public IEnumerable<CurrencyEntry> CurrencyEntries => _currencyEntries;

        /// <summary>
        /// Duplicate codes are not checked, so the same code can appear more than once.
        /// </summary>
        public void AddCurrencyCode( CurrencyEntry newCode )
        {
            _currencyEntries.Add( newCode );
        }

        public void RemoveUnknownCurrencyCodes( string[] currencyCodesToRemove )
        {
            // For each requested code, this finds the first entry with that code whose name is
            // exactly the unknown marker. Entries with a real name are never matched. A code with
            // no match yields null, which WithoutNullElements is there to drop.
            var codesToRemove = currencyCodesToRemove
            .Select( code =>
                _currencyEntries.FirstOrDefault( c =>
                     c.CurrencyCode == code
                     && c.CurrencyName == UnknownCurrencyName
                )
            ).WithoutNullElements();

            // The query is lazy, so each lookup runs just before its removal. For example, passing
            // "XYZ" twice when two unknown XYZ entries exist removes both.
            foreach( var codeToRemove in codesToRemove )
                _currencyEntries.Remove( codeToRemove );
        }
    }
}
