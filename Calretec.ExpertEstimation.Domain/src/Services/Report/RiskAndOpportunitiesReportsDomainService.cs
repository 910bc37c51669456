/*
 * Builds the risk and opportunities report for the project named in the request's current context.
 * It reads that project's messages, its tender number from the project repository and its margin
 * template from the margin query service. Each risk or opportunity line of the template becomes a
 * report item with its percentage turned into a fraction and a probability-weighted total. The
 * service keeps no state of its own between calls beyond the three injected dependencies.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    public class RiskAndOpportunitiesReportsDomainService : DomainService, IRiskAndOpportunitiesReportsDomainService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IMarginQueryDomainService _marginQueryDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        public RiskAndOpportunitiesReportsDomainService(
            IProjectRepository projectRepository,
            IMarginQueryDomainService marginQueryDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService)
        {
            _projectRepository = projectRepository;
            _marginQueryDomainService = marginQueryDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        public GetRiskAndOpportunitiesReportResponse GetRiskAndOpportunitiesReport(
            RequestBase<GetRiskAndOpportunitiesReportRequest> request)
        {
            // Every lookup below is keyed only by this project id, so the request body itself is
            // not read.
            var projectId = request.CurrentContext.ProjectId;
            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            string tenderNumber = GetProjectTenderNumber(projectId);
            // The margin request is built here from the project id alone rather than from the
            // caller's request.
            var marginTemplateDto =
                _marginQueryDomainService.GetProjectMargins(
                    new RequestBase<GetProjectMarginsRequest>(new GetProjectMarginsRequest() { ProjectId = projectId }, (ICurrentContext)null))
                    .Margins;

            // When the template or its risk and opportunity list is null, the report gets an empty
            // item list instead of null.
            var report = new RiskAndOpportunitiesReportDto(projectMessages, tenderNumber)
            {
                Items = marginTemplateDto?.RiskAndOpportunities?.Select(ToRiskAndOpportunitiesReportItemDto).ToList() ?? new System.Collections.Generic.List<RiskAndOpportunitiesReportItemDto>()
            };

            return new GetRiskAndOpportunitiesReportResponse()
            {
                ReportDto = report
            };
        }

        private string GetProjectTenderNumber(Guid projectId)
        {
            // The lookup result is dereferenced without a null check, so the project is expected
            // to exist.
            var project = _projectRepository.GetForRead(projectId, false);
            return project.TenderNumber;
        }

        private RiskAndOpportunitiesReportItemDto ToRiskAndOpportunitiesReportItemDto(RiskAndOpportunityDto dto)
        {
            var reportItemDto = new RiskAndOpportunitiesReportItemDto()
            {
                LineNumber = dto.LineNumber,
                Comment = dto.Comment,
                PercentageLikely = dto.PercentageLikely.HasValue ? dto.PercentageLikely.Value / 100 : (decimal?)null,
                Labour = dto.Labour,
                Material = dto.Material,
                Plant = dto.Plant,
                Subcontract = dto.Subcontract,
                Other = dto.Other
            };

            reportItemDto.Total = CalculateTotal(dto);

            return reportItemDto;
        }

        /// <summary>
        /// Returns null when no percentage is set, so such lines show no total. Missing cost
        /// components count as zero. For example, labour 1000 and material 200 at 25 percent give
        /// 1200 / 100 = 12, then 12 * 25 = 300.
        /// </summary>
        private decimal? CalculateTotal(RiskAndOpportunityDto dto)
        {
            if (!dto.PercentageLikely.HasValue)
            {
                return null;
            }

            var valuesToSum = new System.Collections.Generic.List<decimal>();

            valuesToSum.Add(dto.Labour ?? 0.00m);
            valuesToSum.Add(dto.Material ?? 0.00m);
            valuesToSum.Add(dto.Plant ?? 0.00m);
            valuesToSum.Add(dto.Subcontract ?? 0.00m);
            valuesToSum.Add(dto.Other ?? 0.00m);

            var total = valuesToSum.Sum() / 100;

            if (dto.PercentageLikely.HasValue)
            {
                return total * dto.PercentageLikely.GetValueOrDefault();
            }

            return null;
        }
    }
}
