/*
 * Creates a report configuration from a dto alone, with no project id parameter.
 */
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IReportConfigurationCreationDomainService
    {
        CreateReportConfigurationResponse CreateReportConfiguration(ReportConfigurationDto dto);
    }
}
