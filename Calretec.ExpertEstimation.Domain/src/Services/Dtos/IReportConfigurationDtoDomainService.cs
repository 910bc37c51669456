/*
 * Converts a sequence of report configuration entities into an array of ReportConfigurationDto
 * from the web services namespace.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IReportConfigurationDtoDomainService
	{
        ReportConfigurationDto[] ToDtos(IEnumerable<ReportConfiguration> reportConfigurations);
    }
}
