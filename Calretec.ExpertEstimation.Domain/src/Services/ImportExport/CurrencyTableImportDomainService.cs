/*
 * Merges an imported currency table into the stored server lookups and returns the updated lookup
 * table. Entries are added only when they are new, using an exact match on country name, currency
 * name and code. ImportCode adds a placeholder entry, with Unknown Country and Unknown Currency,
 * for a single code. A later Import removes such a placeholder once a real entry with the same
 * code exists. Changes are written back through UnitOfWork.Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.ImportExport.Model;
using CurrencyEntry = Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate.CurrencyEntry;
using CurrencyEntryModel = Calretec.ExpertEstimation.ImportExport.Model.CurrencyEntry;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{ 
    public class CurrencyTableImportDomainService : DomainServiceThatWritesAggregates, IImportAndExport, ICurrencyTableImportExportDomainService
    {
        private readonly IServerLookupsRepository _serverLookupsRepository;
        private readonly Func<DateTimeOffset> _systemTime;

        public CurrencyTableImportDomainService(IUnitOfWork unitOfWork, IServerLookupsRepository serverLookupsRepository, Func<DateTimeOffset> systemTime)
            : base(unitOfWork)
        {
            _serverLookupsRepository = serverLookupsRepository;
            _systemTime = systemTime;
        }

        public CurrencyLookupTable Import(Currencies importModel)
        {
            // Both unit-of-work flags are set before the lookups are loaded or changed, so they
            // apply to the Update at the end of this method.
            UnitOfWork.SuppressCalculations = true;            
            UnitOfWork.DeferSave = false;

            var serverLookups = _serverLookupsRepository.GetLookups();
            var currencyLookupTable = serverLookups.CurrencyLookupTable;

            currencyLookupTable.PublishedDate = importModel.Pblshd;

            foreach (var currencyEntry in importModel.CurrencyTable.CurrencyEntry)
            {
                // An entry is skipped when its code is blank, when an identical entry already
                // exists, or when its country name starts with ZZ in any letter case. An entry
                // with an existing code but different names is still added as another entry.
                if (!string.IsNullOrWhiteSpace(currencyEntry.Ccy) 
                    && !IsExistingCode(currencyLookupTable, currencyEntry) 
                    && !currencyEntry.CtryNm.StartsWith("ZZ", StringComparison.InvariantCultureIgnoreCase))
                {
                    var newCurrencyEntry = new CurrencyEntry(currencyEntry.CtryNm, currencyEntry.CcyNm, currencyEntry.Ccy);
                    currencyLookupTable.AddCurrencyCode(newCurrencyEntry);
                }
            }

            // A placeholder is removed only if a non-placeholder entry now has the same code. For
            // example, a placeholder for code ABC goes once the import adds a real ABC entry, and
            // stays otherwise. The codes are collected into a list first, so the table is not
            // changed while this lazy query is still being enumerated.
            var unknownCurrencyEntries = currencyLookupTable.CurrencyEntries.Where(c => c.CurrencyName == "Unknown Currency");

            var currencyCodes = new List<string>();

            if (unknownCurrencyEntries.Any())
            {
                foreach (var unknownCurrency in unknownCurrencyEntries)
                {
                    if (currencyLookupTable.CurrencyEntries.Any(c => c.CurrencyCode == unknownCurrency.CurrencyCode && c.CurrencyName != "Unknown Currency"))
                    {
                        currencyCodes.Add(unknownCurrency.CurrencyCode);
                    }
                }

                currencyLookupTable.RemoveUnknownCurrencyCodes(currencyCodes.ToArray());
            }

            UnitOfWork.Update(serverLookups);
            return currencyLookupTable;
        }

        /// <summary>
        /// The placeholder names here must match the Unknown Currency filter in Import for the
        /// later cleanup to find the entry.
        /// </summary>
        public void ImportCode(string currencyCode)
        {
            var serverLookups = _serverLookupsRepository.GetLookups();
            serverLookups.CurrencyLookupTable.AddCurrencyCode(new CurrencyEntry("Unknown Country", "Unknown Currency", currencyCode));
        }

        /// <summary>
        /// The comparison is case-sensitive and ordinal on all three fields.
        /// </summary>
        private bool IsExistingCode(CurrencyLookupTable currencyLookupTable, CurrencyEntryModel currencyEntry)
        {
            return currencyLookupTable.CurrencyEntries.Any(c => c.CountryName == currencyEntry.CtryNm && c.CurrencyName == currencyEntry.CcyNm && c.CurrencyCode == currencyEntry.Ccy);
        }
    }
}
