/*
 * Declares one query returning every report configuration as a DTO, with no project id.
 */
using Calretec.ExpertEstimation.Dtos.ReportConfigurations;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface IReportConfigurationsQueryDomainService
	{
		ReportConfigurationsDto GetAllReportConfigurationDtos();
	}
}
