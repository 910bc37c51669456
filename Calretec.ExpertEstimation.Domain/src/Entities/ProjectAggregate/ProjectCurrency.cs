/*
 * Holds one currency that a project uses: its code and two conversion factors. One factor converts
 * from the project's base currency into this currency and the other converts back. The values are
 * set only through the constructors.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Exceptions;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectCurrencySurrogate))]
    public class ProjectCurrency : IProjectCurrency, IGetPersisted
    {
        public string CurrencyCode { get; private set; }

        public decimal BaseCurrencyToCurrency { get; private set; }

        public decimal CurrencyToBaseCurrency { get; private set; }

        /// <summary>
        /// Json.NET uses this constructor when deserializing. Both rates are stored exactly as
        /// given and neither is derived from the other, so the base currency's entry has to be
        /// written as 1 and 1.
        /// </summary>
        [JsonConstructor]
        public ProjectCurrency(string currencyCode, decimal baseCurrencyToCurrency, decimal currencyToBaseCurrency)
        {
            CurrencyCode = currencyCode;
            BaseCurrencyToCurrency = baseCurrencyToCurrency;
            CurrencyToBaseCurrency = currencyToBaseCurrency;
        }

        public ProjectCurrency() // For serialization
        {
        }
    }
}
