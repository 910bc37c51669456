/*
 * Answers read-only requests about resource calculation templates for the project held in the
 * current context. Each method takes the context's ProjectId and, where needed, the request's
 * TemplateId, and fetches domain data from the query domain service. It then hands that data to
 * the DTO domain service, which shapes it for the response. The class keeps no state between calls
 * beyond the three injected services.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ResourceCalculationTemplatesQueryService : IResourceCalculationTemplatesQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IResourceCalculationTemplatesQueryDomainService _queryDomainService;
        private readonly IResourceCalculationTemplateDtoDomainService _dtoDomainService;

        public ResourceCalculationTemplatesQueryService(ICurrentContext currentContext,
            IResourceCalculationTemplatesQueryDomainService queryDomainService, 
            IResourceCalculationTemplateDtoDomainService dtoDomainService)
        {
            _currentContext = currentContext;
            _queryDomainService = queryDomainService;
            _dtoDomainService = dtoDomainService;
        }

        public GetTemplatesResponse GetTemplates(GetTemplatesRequest request)
        {
            // Select takes ToDto as a method group, and ToList runs the whole query here, so the
            // response carries a finished list rather than a deferred sequence.
            return new GetTemplatesResponse
            {
                Templates = _queryDomainService
                    .GetAllForProject(_currentContext.ProjectId)
                    .Select(_dtoDomainService.ToDto)
                    .ToList()
            };
        }

        public GetCalculationSheetResponse GetCalculationSheet(GetCalculationSheetRequest request)
        {
            // The project id goes in twice: once to fetch the template by the request's
            // TemplateId, and again to the conversion that builds the sheet DTO from that
            // template.
            return new GetCalculationSheetResponse
            {
                ResourceCalculationSheet = _dtoDomainService
                    .ToCalculationSheetDto(_currentContext.ProjectId,
                        _queryDomainService.GetTemplate(_currentContext.ProjectId, request.TemplateId))
            };
        }

        public GetTemplateCalendarResponse GetTemplateCalendar(GetTemplateCalendarRequest request)
        {
            // The calendar and its totals (next method) come from separate domain queries, so a
            // caller that needs both makes two requests.
            return new GetTemplateCalendarResponse
            {
                TemplateCalendar = _dtoDomainService
                    .ToTemplateCalendarDto(_queryDomainService
                        .GetTemplateCalendar(_currentContext.ProjectId, request.TemplateId))
            };
        }

        public GetTemplateCalendarTotalsResponse GetTemplateCalendarTotals(GetTemplateCalendarTotalsRequest request)
        {
            return new GetTemplateCalendarTotalsResponse
            {
                TemplateCalendarTotal = _dtoDomainService
                    .ToTemplateCalendarTotalsDto(_queryDomainService
                        .GetTemplateCalendarTotals(_currentContext.ProjectId, request.TemplateId))
            };
        }
    }
}
