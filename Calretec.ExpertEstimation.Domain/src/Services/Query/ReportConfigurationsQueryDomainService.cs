/*
 * Lists every report configuration as DTOs. It loads the configurations from the repository,
 * converts the whole collection in one call to the DTO domain service, and wraps the resulting
 * list in a ReportConfigurationsDto. No project id is taken, so the result does not depend on a
 * particular project.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ReportConfigurations;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ReportConfigurationsQueryDomainService
        : DomainService
        , IReportConfigurationsQueryDomainService
    {
        private readonly IReportConfigurationsRepository _reportConfigurationsRepository;
        private readonly IReportConfigurationDtoDomainService _reportConfigurationDtoDomainService;

        public ReportConfigurationsQueryDomainService(
            IReportConfigurationsRepository reportConfigurationsRepository,
            IReportConfigurationDtoDomainService reportConfigurationDtoDomainService)
            : base()
        {
            _reportConfigurationsRepository = reportConfigurationsRepository;
            _reportConfigurationDtoDomainService = reportConfigurationDtoDomainService;
        }

        public ReportConfigurationsDto GetAllReportConfigurationDtos()
        {
            var reportConfigurations = _reportConfigurationsRepository.GetReportConfigurations();

            // ToList materialises the converted sequence, so the DTO holds a concrete list rather
            // than a deferred query over the repository data.
            return new ReportConfigurationsDto()
            {
                Configurations = _reportConfigurationDtoDomainService
                    .ToDtos(reportConfigurations.Configurations).ToList()
            };
        }
    }
}
