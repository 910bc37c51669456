/*
 * Carries, for one scope, a sequence of currency names and a map of CurrencyColumnInformation
 * keyed by field name. Both are exposed through public setters, so any handler can replace them.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.CurrencyAnalysis;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.Currency
{
    public class CreateDynamicCurrencyColumnsClientMessage : ScopedClientMessageBase
    {
        /// <summary>
        /// The constructor takes a concrete Dictionary but exposes it only as IDictionary. Both
        /// arguments are kept by reference with no null checks, so later edits by the sender remain
        /// visible to receivers.
        /// </summary>
        public CreateDynamicCurrencyColumnsClientMessage(Guid scopeId, IEnumerable<string> currencyNames, Dictionary<string, CurrencyColumnInformation> columInformationByFieldName) : base(scopeId)
        {
            CurrencyNames = currencyNames;
            ColumnInformationByFieldName = columInformationByFieldName;
        }

        public IEnumerable<string> CurrencyNames { get; set; }
        public IDictionary<string, CurrencyColumnInformation> ColumnInformationByFieldName { get; set; }

  }
}
