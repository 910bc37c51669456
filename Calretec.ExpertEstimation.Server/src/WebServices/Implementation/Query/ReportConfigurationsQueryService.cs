/*
 * Answers the report-configuration query by passing the domain query service's full set of report
 * configuration DTOs straight into a response object, with no project scoping or filtering at this
 * layer.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.ReportConfigurations.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
  public class ReportConfigurationsQueryService : IReportConfigurationsQueryService
  {
    private readonly IReportConfigurationsQueryDomainService _reportConfigurationsQueryDomainService;

    public ReportConfigurationsQueryService(IReportConfigurationsQueryDomainService reportConfigurationsQueryDomainService)
    {
      _reportConfigurationsQueryDomainService = reportConfigurationsQueryDomainService;
    }

    public GetAllReportConfigurationDtosResponse GetAllReportConfigurationDtos(
      GetAllReportConfigurationDtosRequest request)
    {
      return new GetAllReportConfigurationDtosResponse
             {
               ReportConfigurations = _reportConfigurationsQueryDomainService.GetAllReportConfigurationDtos()
             };
    }
  }
}
