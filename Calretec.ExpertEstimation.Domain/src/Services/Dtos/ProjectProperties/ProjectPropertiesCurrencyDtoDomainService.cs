/*
 * Builds the currency part of the project properties dto. Each project currency keeps its code and
 * both conversion rates, and takes its display name from the matching server-known currency; the
 * base currency is passed through unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesCurrencyDtoDomainService : DomainService, IProjectPropertiesCurrencyDtoDomainService
    {
        public ProjectPropertiesCurrencyDto ToDto(Project project, System.Collections.Generic.IEnumerable<CurrencyEntryDto> serverKnownCurrencies)
        {            
            var currencies = project.ProjectCurrencySettings.ProjectCurrencies.Select(c => {
                // Each project currency scans serverKnownCurrencies again for an exact code match,
                // so n currencies against m known ones cost up to n×m checks; with duplicate codes
                // the first known entry wins.
                var knownCurrency = serverKnownCurrencies.FirstOrDefault(currency => currency.CurrencyCode == c.CurrencyCode);
                var name = (knownCurrency == null) ? "Unknown" : knownCurrency.CurrencyName;
                return new ProjectCurrencyDto(c.CurrencyCode, name, c.BaseCurrencyToCurrency, c.CurrencyToBaseCurrency);
            }).ToList();

            return new ProjectPropertiesCurrencyDto(project.ProjectCurrencySettings.ProjectBaseCurrency, currencies);
        }
    }
}
