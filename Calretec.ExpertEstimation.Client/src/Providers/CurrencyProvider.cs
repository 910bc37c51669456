/*
 * Caches three things behind one lock: the server's full currency list, the project's currencies
 * keyed by code ignoring case, and the project's base currency code. Load reads all three with
 * separate queries and then swaps them in together; Clear empties them and resets IsLoaded. The
 * two message handlers patch the cache, but only after a load. The paste helpers find the codes
 * the project lacks by checking the base currency and the project currencies. They send those
 * codes to the server and write them into the cache straight away, so later checks treat them as
 * known.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Currencies;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// The server's currency list and the open project's base currency and currencies (with their
    /// rates), kept current from the server's currency messages. Pasted resources bring their
    /// currencies: those the project lacks are added to it through the server.
    /// </summary>
    public class CurrencyProvider : ICurrencyProvider,
        IHandle<ProjectCurrenciesUpdatedMessage>,
        IHandle<ProjectBaseCurrencyChangedMessage>
    {
        private readonly ICurrencyQueryService _currencyQueryService;
        private readonly IProjectQueryService _projectQueryService;
        private readonly IProjectCurrencyCommandService _projectCurrencyCommandService;
        /// <summary>
        /// Guards the three cached values and IsLoaded. GetCurrencies, GetCurrencyCodes and
        /// GetProjectCurrencies return new arrays, so callers never hold the dictionary or the
        /// field's array.
        /// </summary>
        private readonly object _lock = new object();

        private CurrencyEntryDataModel[] _currencies = Array.Empty<CurrencyEntryDataModel>();
        /// <summary>
        /// Keyed ignoring case, so "eur" and "EUR" share one entry. Messages, loads and pastes
        /// update whichever entry matches in any case.
        /// </summary>
        private readonly Dictionary<string, ProjectCurrencyDataModel> _projectCurrencies = new Dictionary<string, ProjectCurrencyDataModel>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Kept non-null: Load and the base-currency handler turn a missing value into
        /// string.Empty.
        /// </summary>
        private string _projectBaseCurrency = string.Empty;

        public CurrencyProvider(ICurrencyQueryService currencyQueryService,
            IProjectQueryService projectQueryService,
            IProjectCurrencyCommandService projectCurrencyCommandService)
        {
            _currencyQueryService = currencyQueryService;
            _projectQueryService = projectQueryService;
            _projectCurrencyCommandService = projectCurrencyCommandService;
        }

        public bool IsLoaded { get; private set; }

        public void Clear()
        {
            lock (_lock)
            {
                _currencies = Array.Empty<CurrencyEntryDataModel>();
                _projectCurrencies.Clear();
                _projectBaseCurrency = string.Empty;
                IsLoaded = false;
            }
        }

        public void Load(CancellationToken cancelToken)
        {
            // A cancelled load returns before any query and leaves the cache and IsLoaded as they
            // were.
            if (cancelToken.IsCancellationRequested) return;

            // All three queries run before the lock is taken, so readers wait only while the
            // results are swapped in.
            var currencies = _currencyQueryService.GetCurrencies(new GetCurrenciesRequest()).CurrencyInfo;
            var projectCurrencies = _currencyQueryService.GetProjectCurrencies(new GetProjectCurrenciesRequest()).ProjectCurrency;
            var baseCurrency = _projectQueryService.GetProjectProperties(new GetProjectPropertiesRequest())
                .ProjectProperties?.Currency?.ProjectBaseCurrency;

            lock (_lock)
            {
                _currencies = currencies.Select(dto => new CurrencyEntryDataModel(dto)).ToArray();
                _projectCurrencies.Clear();
                // Assigning by index lets a repeated code, in any case, overwrite the earlier
                // entry instead of throwing.
                projectCurrencies.ForEach(dto => _projectCurrencies[dto.CurrencyCode] = new ProjectCurrencyDataModel(dto));
                _projectBaseCurrency = baseCurrency ?? string.Empty;
                IsLoaded = true;
            }
        }

        public CurrencyEntryDataModel[] GetCurrencies()
        {
            lock (_lock)
            {
                // A new array each call, so callers cannot change the held list; the models in it
                // are shared.
                return _currencies.ToArray();
            }
        }

        public IReadOnlyList<string> GetCurrencyCodes()
        {
            lock (_lock)
            {
                return _currencies.Select(c => c.CurrencyCode).ToArray();
            }
        }

        public ProjectCurrencyDataModel[] GetProjectCurrencies()
        {
            lock (_lock)
            {
                return _projectCurrencies.Values.ToArray();
            }
        }

        public string GetProjectBaseCurrency()
        {
            lock (_lock)
            {
                return _projectBaseCurrency;
            }
        }

        /// <summary>
        /// Each currency of a pasted base resource that is neither the project's base currency nor
        /// one of its currencies (nor already listed) is added, with the rates it was copied with.
        /// Nothing here stops the paste, so the result is always true.
        /// </summary>
        public bool ResolvePastedCurrencies(ICollection<ResourceClipboardModel> pasteSourceResourceSchedule, ICollection<ResourceCurrencyPasteDto> resourceCurrenciesToUpdate)
        {
            foreach (var resource in pasteSourceResourceSchedule)
            {
                var currency = resource.ResourceCurrency;
                // Group resources, resources with no currency and blank codes are skipped.
                if (resource.IsGroupResource || currency == null || string.IsNullOrWhiteSpace(currency.CurrencyCode)) continue;
                // A code equal to the base currency, or already among the project currencies,
                // needs nothing.
                if (IsKnownToProject(currency.CurrencyCode)) continue;
                // The output collection may come in already filled. A code already listed there,
                // compared ignoring case, is not added again, so two pasted resources in EUR give
                // one entry with the first resource's rates.
                if (resourceCurrenciesToUpdate.Any(c => string.Equals(c.PastedCurrencyCode, currency.CurrencyCode, StringComparison.OrdinalIgnoreCase))) continue;

                resourceCurrenciesToUpdate.Add(new ResourceCurrencyPasteDto
                {
                    PastedCurrencyCode = currency.CurrencyCode,
                    BaseCurrencyToCurrency = currency.BaseCurrencyToCurrency,
                    CurrencyToBaseCurrency = currency.CurrencyToBaseCurrency
                });
            }

            return true;
        }

        /// <summary>
        /// Adds the currencies of the pasted resources that the project lacks; false when the
        /// paste should not go on.
        /// </summary>
        public bool UpdatePastedCurrencies(List<ResourceClipboardModel> data)
        {
            var currencies = new List<ResourceCurrencyPasteDto>();
            if (!ResolvePastedCurrencies(data, currencies)) return false;

            // The list overload below sends the codes to the server and records them locally; with
            // no codes, nothing is sent.
            if (currencies.Any()) UpdatePastedCurrencies(currencies);
            return true;
        }

        /// <summary>
        /// Sends the currencies to the server (which adds them or replaces their rates) and
        /// applies them to the held project currencies at once, so the paste that follows sees
        /// them.
        /// </summary>
        public void UpdatePastedCurrencies(List<ResourceCurrencyPasteDto> currencies)
        {
            // An empty list sends nothing to the server and leaves the cache unchanged.
            if (currencies.Count == 0) return;

            // The server call comes before the local update, so if it throws, the cache stays as
            // it was.
            _projectCurrencyCommandService.PasteProjectCurrencies(new PasteProjectCurrenciesRequest { NewProjectCurrencies = currencies });

            lock (_lock)
            {
                foreach (var currency in currencies)
                {
                    // A code already held, for example one added by an earlier paste, only has its
                    // rates replaced in place.
                    if (_projectCurrencies.TryGetValue(currency.PastedCurrencyCode, out var existing))
                    {
                        existing.SetRates(currency.BaseCurrencyToCurrency, currency.CurrencyToBaseCurrency);
                    }
                    else
                    {
                        // The name is looked up in the server's currency list, ignoring case; a
                        // code not in that list gets a null name.
                        var name = _currencies.FirstOrDefault(c => string.Equals(c.CurrencyCode, currency.PastedCurrencyCode, StringComparison.OrdinalIgnoreCase))?.CurrencyName;
                        _projectCurrencies[currency.PastedCurrencyCode] = new ProjectCurrencyDataModel(
                            new ProjectCurrencyDto(currency.PastedCurrencyCode, name!, currency.BaseCurrencyToCurrency, currency.CurrencyToBaseCurrency));
                    }
                }
            }
        }

        /// <summary>
        /// Codes already in the project (or its base currency) are left alone; the others are
        /// added at a rate of 1 until the user sets their rates.
        /// </summary>
        public void CreateCurrenciesIfRequired(IReadOnlyCollection<string> currencies)
        {
            // Blank codes and codes the project already knows are dropped first, then duplicates
            // ignoring case, keeping the first spelling. For example, ["usd", "USD", "EUR"] with
            // EUR as the base currency gives a single "usd" entry at rates 1 and 1.
            var missing = currencies
                .Where(code => !string.IsNullOrWhiteSpace(code) && !IsKnownToProject(code))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(code => new ResourceCurrencyPasteDto { PastedCurrencyCode = code, BaseCurrencyToCurrency = 1m, CurrencyToBaseCurrency = 1m })
                .ToList();

            UpdatePastedCurrencies(missing);
        }

        private bool IsKnownToProject(string currencyCode)
        {
            lock (_lock)
            {
                // Both checks ignore case: the base code through StringComparison, and the
                // dictionary through its comparer.
                return string.Equals(currencyCode, _projectBaseCurrency, StringComparison.OrdinalIgnoreCase)
                       || _projectCurrencies.ContainsKey(currencyCode);
            }
        }

        public void Handle(ProjectCurrenciesUpdatedMessage message)
        {
            // Ignored before a load, since Load reads the whole list anyway.
            if (!IsLoaded) return;

            lock (_lock)
            {
                // Removals run first, so a code that is both removed and added in one message ends
                // up present.
                message.Removed.ForEach(dto => _projectCurrencies.Remove(dto.CurrencyCode));
                // Added and updated currencies are handled alike. A held model is updated in place
                // so its holders see the new values, and a new code gets a new model.
                message.Added.Concat(message.Updated).ToList().ForEach(dto =>
                {
                    if (_projectCurrencies.TryGetValue(dto.CurrencyCode, out var existing))
                    {
                        existing.UpdateFromDto(dto);
                    }
                    else
                    {
                        _projectCurrencies[dto.CurrencyCode] = new ProjectCurrencyDataModel(dto);
                    }
                });
            }
        }

        public void Handle(ProjectBaseCurrencyChangedMessage message)
        {
            if (!IsLoaded) return;

            lock (_lock)
            {
                // A null base currency becomes empty, as in Load.
                _projectBaseCurrency = message.NewBaseCurrency ?? string.Empty;
            }
        }
    }
}
