/*
 * Carries one project currency and its two exchange rates through protobuf-net. The implicit
 * operators map null to null and otherwise copy the three values field for field.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using ProtoBuf;

#pragma warning disable RECS0165
namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectCurrencySurrogate
    {
        /// <summary>
        /// Leaves CurrencyCode null and both rates at zero.
        /// </summary>
        public ProjectCurrencySurrogate()
        { }

        public ProjectCurrencySurrogate(string currencyCode, decimal baseCurrencyToCurrency, decimal currencyToBaseCurrency)
        {
            this.CurrencyCode = currencyCode;
            this.BaseCurrencyToCurrency = baseCurrencyToCurrency;
            this.CurrencyToBaseCurrency = currencyToBaseCurrency;
        }

        [ProtoMember(1)]
        public string CurrencyCode { get; }

        /// <summary>
        /// Both rates are stored as given and neither is derived from the other here, so a
        /// converted object keeps whatever pair the source held.
        /// </summary>
        [ProtoMember(2)]
        public decimal BaseCurrencyToCurrency { get;  }

        [ProtoMember(3)]
        public decimal CurrencyToBaseCurrency { get; }

        public static implicit operator ProjectCurrencySurrogate(ProjectCurrency value)
        {
            return value == null ? null : new ProjectCurrencySurrogate(value.CurrencyCode, value.BaseCurrencyToCurrency, value.CurrencyToBaseCurrency);
        }

        public static implicit operator ProjectCurrency(ProjectCurrencySurrogate value)
        {
            return value == null ? null : new ProjectCurrency(value.CurrencyCode, value.BaseCurrencyToCurrency, value.CurrencyToBaseCurrency);
        }
    }
