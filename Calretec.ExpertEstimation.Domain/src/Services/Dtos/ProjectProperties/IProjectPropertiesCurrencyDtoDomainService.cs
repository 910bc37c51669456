/*
 * Builds the currency properties DTO from the project and the currencies the server knows, given
 * as currency entry DTOs.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
	public interface IProjectPropertiesCurrencyDtoDomainService
	{
		ProjectPropertiesCurrencyDto ToDto(Project project, IEnumerable<CurrencyEntryDto> serverKnownCurrencies);
	}
}
