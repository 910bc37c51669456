/*
 * Builds the currency rows from the decisions: first the top-level conflicted currencies, then
 * those of each dependency-tree resource not set to ignore the pasted copy. A row is made once per
 * currency code and shows both rates of the existing and resolved currency. Every dictionary entry
 * with that code adds a writer to the row's ApplyChanges, so one choice is written into all of
 * them, across resources.
 */
using System.Collections.Generic;
using System.Globalization;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Currencies tab: one row per pasted currency whose code the project holds at other rates,
    /// keyed by the currency code.
    /// </summary>
    public abstract class CurrenciesBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<CurrencyResolutionDecision>, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected CurrenciesBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<CurrencyResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.Currencies.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            // Top-level entries are added first, so for a code found both here and in a resource,
            // the row's starting decision and rates come from the top-level entry.
            AddRows(Decision.ConflictedCurrencies);
            foreach (var resource in Decision.DependencyTree.Values)
            {
                // A resource with no resolution of its own falls back to DefaultResourceDecision.
                // For example, null with a default of IgnorePasted skips that resource's
                // currencies.
                if ((resource.Resolution ?? Decision.DefaultResourceDecision) != ResourceResolutionDecision.IgnorePasted)
                {
                    AddRows(resource.Currencies);
                }
            }
        }

        private void AddRows(Dictionary<ProjectCurrencyResolutionDto, CurrencyResolutionDecision?> currencies)
        {
            foreach (var currency in currencies)
            {
                var key = currency.Key;
                var code = key.ExistingCurrency.CurrencyCode;
                // A code met again reuses the row made for its first entry, and that entry's
                // decision and values stay.
                if (!Resolutions.TryGetValue(code, out var resolution))
                {
                    resolution = new Resolution<CurrencyResolutionDecision>(currency.Value, _eventBroker, new[]
                    {
                        new Difference
                        {
                            Parameter = "Base currency to currency",
                            Existing = key.ExistingCurrency.BaseCurrencyToCurrency.ToString(CultureInfo.CurrentCulture),
                            New = key.ResolvedCurrency.BaseCurrencyToCurrency.ToString(CultureInfo.CurrentCulture)
                        },
                        new Difference
                        {
                            Parameter = "Currency to base currency",
                            Existing = key.ExistingCurrency.CurrencyToBaseCurrency.ToString(CultureInfo.CurrentCulture),
                            New = key.ResolvedCurrency.CurrencyToBaseCurrency.ToString(CultureInfo.CurrentCulture)
                        }
                    });
                    Resolutions[code] = resolution;
                }

                // The writer captures this dictionary and key, so applying a choice stores it in
                // the decisions' own dictionary. It runs later, when changes are applied, not
                // during this loop.
                resolution.ApplyChanges.Add(x => currencies[key] = x);
            }
        }
    }
}
