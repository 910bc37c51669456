/*
 * Builds currency DTOs from the server lookup table and from a project's currency settings.
 * GetCurrencies maps the lookup entries. GetProjectCurrencies reads the project and reuses
 * GetCurrencies to give each configured currency a display name, matched by currency code.
 * GetProjectBaseCurrency returns one value from the project's settings.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public class CurrencyQueryDomainService : DomainService, ICurrencyQueryDomainService
	{
		private readonly IServerLookupsRepository _serverLookupsRepository;
		private readonly IProjectRepository _projectRepository;

		public CurrencyQueryDomainService(IServerLookupsRepository serverLookupsRepository, IProjectRepository projectRepository)
		{
			_serverLookupsRepository = serverLookupsRepository;
			_projectRepository = projectRepository;
		}

		public CurrencyEntryDto[] GetCurrencies()
		{
			var currencyLookupTable = _serverLookupsRepository.GetLookups().CurrencyLookupTable;
			// A missing lookup table gives an empty array. GetProjectCurrencies then names every
			// currency "Unknown" instead of failing.
			if (currencyLookupTable is null)
			{
				return Array.Empty<CurrencyEntryDto>();
			}
			return currencyLookupTable.CurrencyEntries.Select(c => new CurrencyEntryDto
			{
				CountryName = c.CountryName,
				CurrencyName = c.CurrencyName,
				CurrencyCode = c.CurrencyCode,
			}).ToArray();
		}

		public ProjectCurrencyDto[] GetProjectCurrencies(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
			// The lookups are read once, before the loop, so every project currency is searched
			// against the same array.
			var currencyEntries = GetCurrencies();
			return project.ProjectCurrencySettings.ProjectCurrencies.Select(c =>
			{
				// This is a linear search by exact code. If codes repeat, the first entry wins.
				var currencyEntry = currencyEntries.FirstOrDefault(currency => currency.CurrencyCode == c.CurrencyCode);
				// An unmatched code keeps its entry under the name "Unknown". The output therefore
				// has one DTO per project currency, for example three configured codes give three
				// DTOs.
				var currencyName = currencyEntry is null ? "Unknown" : currencyEntry.CurrencyName;
				return new ProjectCurrencyDto
				{
					CurrencyCode = c.CurrencyCode,
					CurrencyName = currencyName,
					BaseCurrencyToCurrency = c.BaseCurrencyToCurrency,
					CurrencyToBaseCurrency = c.CurrencyToBaseCurrency
				};
			}).ToArray();
		}

		public string GetProjectBaseCurrency(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
			return project.ProjectCurrencySettings.ProjectBaseCurrency;
		}
	}
}
