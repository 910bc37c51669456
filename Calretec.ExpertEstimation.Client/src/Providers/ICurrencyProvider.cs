/*
 * Project data provider for currencies. It gives the available currencies and their codes, and the
 * project's currencies and base currency. It also handles currencies that arrive with pasted
 * resources and creates them when required.
 */
#nullable enable

using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Currencies;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface ICurrencyProvider : IProjectModelDataProvider
    {
        CurrencyEntryDataModel[] GetCurrencies();
        IReadOnlyList<string> GetCurrencyCodes();
        ProjectCurrencyDataModel[] GetProjectCurrencies();
        string GetProjectBaseCurrency();

        /// <summary>
        /// Receives the pasted resource clipboard models and a collection of resource currency
        /// paste entries, and returns a bool.
        /// </summary>
        bool ResolvePastedCurrencies(ICollection<ResourceClipboardModel> pasteSourceResourceSchedule, ICollection<ResourceCurrencyPasteDto> resourceCurrenciesToUpdate);

        /// <summary>
        /// The two UpdatePastedCurrencies overloads differ: the one taking clipboard models returns
        /// a bool, and the one taking paste entries returns nothing.
        /// </summary>
        bool UpdatePastedCurrencies(List<ResourceClipboardModel> data);
        void UpdatePastedCurrencies(List<ResourceCurrencyPasteDto> currencies);
        void CreateCurrenciesIfRequired(IReadOnlyCollection<string> currencies);
    }
}
