/*
 * Converts a project currency into a ProjectCurrencyDto through a single ToDto method.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IProjectCurrencyDtoDomainService
	{
		ProjectCurrencyDto ToDto(IProjectCurrency projectCurrency);
	}
}
