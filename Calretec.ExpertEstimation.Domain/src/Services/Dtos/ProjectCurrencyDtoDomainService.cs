/*
 * Builds a project currency DTO, naming the currency from the server lookup table and copying both
 * exchange rates as stored, neither derived from the other.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ProjectCurrencyDtoDomainService : DomainService, IProjectCurrencyDtoDomainService
    {
        private readonly IServerLookupsRepository _serverLookupsRepository;

        public ProjectCurrencyDtoDomainService(IServerLookupsRepository serverLookupsRepository)
        {
            _serverLookupsRepository = serverLookupsRepository;
        }

        public ProjectCurrencyDto ToDto(IProjectCurrency projectCurrency)
        {
            // The first lookup entry with the same currency code is used; the lookups are fetched
            // again on every call.
            var currencyEntry = _serverLookupsRepository.GetLookups().CurrencyLookupTable.CurrencyEntries.FirstOrDefault(c => c.CurrencyCode == projectCurrency.CurrencyCode);
            // With no matching entry the name is the literal "Unknown"; otherwise it is the
            // entry's CountryName.
            var currencyName = currencyEntry == null ? "Unknown" : currencyEntry.CountryName;
            return new ProjectCurrencyDto
            {
                CurrencyCode = projectCurrency.CurrencyCode,
                CurrencyName = currencyName,
                BaseCurrencyToCurrency = projectCurrency.BaseCurrencyToCurrency,
                CurrencyToBaseCurrency = projectCurrency.CurrencyToBaseCurrency
            };
        }
    }
}
