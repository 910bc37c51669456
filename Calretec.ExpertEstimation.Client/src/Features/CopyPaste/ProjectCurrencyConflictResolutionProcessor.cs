/*
 * Finds which pasted resource currencies clash with the project's. The project's currencies are
 * indexed by code first; then the pasted currencies are walked in order, skipping blank codes and
 * the base currency. Codes the project lacks are appended to the caller's currencyPasteDtos list
 * in place, while known codes whose rates differ become conflicts in the returned list. The
 * caller's list is the only state shared with the caller, and it may already hold entries from
 * earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Currencies;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Compares pasted resource currencies with the project's currencies.
    /// </summary>
    public interface IProjectCurrencyConflictResolutionProcessor
    {
        /// <summary>
        /// The pasted currencies whose code the project holds at other rates. Currencies new to the
        /// project are added to currencyPasteDtos, once per code.
        /// </summary>
        IEnumerable<ProjectCurrencyResolutionDto> GetCurrencyConflicts(IEnumerable<ResourceCurrencyClipboardModel> currencies,
            string projectBaseCurrency, IEnumerable<ProjectCurrencyDataModel> projectCurrencies, List<ResourceCurrencyPasteDto> currencyPasteDtos);
    }

    public class ProjectCurrencyConflictResolutionProcessor : IProjectCurrencyConflictResolutionProcessor
    {
        /// <summary>
        /// Codes compare ignoring case; the project's base currency never clashes.
        /// </summary>
        public IEnumerable<ProjectCurrencyResolutionDto> GetCurrencyConflicts(IEnumerable<ResourceCurrencyClipboardModel> currencies,
            string projectBaseCurrency, IEnumerable<ProjectCurrencyDataModel> projectCurrencies, List<ResourceCurrencyPasteDto> currencyPasteDtos)
        {
            // The indexer assignment below means a code listed twice in the project keeps its last
            // entry instead of throwing.
            var existingByCode = new Dictionary<string, ProjectCurrencyDataModel>(StringComparer.OrdinalIgnoreCase);
            // A null project list acts as empty, so every pasted code other than the base currency
            // is treated as new.
            foreach (var existing in projectCurrencies ?? Enumerable.Empty<ProjectCurrencyDataModel>())
            {
                existingByCode[existing.CurrencyCode] = existing;
            }

            var conflicts = new List<ProjectCurrencyResolutionDto>();
            foreach (var currency in currencies ?? Enumerable.Empty<ResourceCurrencyClipboardModel>())
            {
                // Null entries and blank codes are dropped before any lookup.
                if (string.IsNullOrWhiteSpace(currency?.CurrencyCode)
                    || string.Equals(currency.CurrencyCode, projectBaseCurrency, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (!existingByCode.TryGetValue(currency.CurrencyCode, out var existing))
                {
                    // The duplicate check runs against the whole list, including entries added
                    // earlier. For example, pasted "eur" then "EUR" add one entry carrying the
                    // rates of "eur". A null list means new codes are skipped without being
                    // recorded.
                    if (currencyPasteDtos != null && !currencyPasteDtos.Any(d => string.Equals(d.PastedCurrencyCode, currency.CurrencyCode, StringComparison.OrdinalIgnoreCase)))
                    {
                        currencyPasteDtos.Add(new ResourceCurrencyPasteDto
                        {
                            PastedCurrencyCode = currency.CurrencyCode,
                            BaseCurrencyToCurrency = currency.BaseCurrencyToCurrency,
                            CurrencyToBaseCurrency = currency.CurrencyToBaseCurrency
                        });
                    }

                    continue;
                }

                // Both rates must be equal under == for the pasted currency to be accepted
                // silently; a single differing rate makes a conflict.
                if (existing.BaseCurrencyToCurrency == currency.BaseCurrencyToCurrency
                    && existing.CurrencyToBaseCurrency == currency.CurrencyToBaseCurrency)
                {
                    continue;
                }

                // Conflicts are not deduplicated, so a code pasted twice with differing rates
                // yields two conflicts.
                conflicts.Add(new ProjectCurrencyResolutionDto { ExistingCurrency = existing, ResolvedCurrency = currency });
            }

            // An empty list means nothing clashed.
            return conflicts;
        }
    }
}
