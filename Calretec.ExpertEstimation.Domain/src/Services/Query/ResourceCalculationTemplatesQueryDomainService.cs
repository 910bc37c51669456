/*
 * Reads a project's resource calculation templates, and the calculated calendar totals for a
 * template, each from its own repository keyed by project id. Templates are matched on Id and
 * totals on TemplateId, and a lookup with no match returns null. GetTemplate and
 * GetTemplateCalendar run the same lookup and return the same template object.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ResourceCalculationTemplatesQueryDomainService
        : DomainService
        , IResourceCalculationTemplatesQueryDomainService
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        private readonly ITemplateCalendarCalculationResultsRepository _templateCalendarCalculationResultsRepository;

        public ResourceCalculationTemplatesQueryDomainService(
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            ITemplateCalendarCalculationResultsRepository templateCalendarCalculationResultsRepository)
            : base()
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _templateCalendarCalculationResultsRepository = templateCalendarCalculationResultsRepository;
        }

        public IResourceCalculationTemplate[] GetAllForProject(Guid projectId)
        {
            var resourceCalculationTemplatesAggregate = _resourceCalculationTemplatesRepository.GetForRead(
                projectId, false);

            // Only this method allows for a missing aggregate, returning an empty array. The other
            // methods read Items directly and so require the aggregate to exist.
            if (resourceCalculationTemplatesAggregate == null)
            {
                return Array.Empty<IResourceCalculationTemplate>();
            }

            // ToArray creates a new array, so callers cannot add or remove items in the
            // aggregate's collection through the result.
            var templates = resourceCalculationTemplatesAggregate.Items.ToArray();

            return templates;
        }

        public IResourceCalculationTemplate GetTemplate(Guid projectId, Guid templateId)
        {
            var resourceCalculationTemplatesAggregate = _resourceCalculationTemplatesRepository.GetForRead(
                projectId, false);

            // FirstOrDefault returns the first template whose Id matches, or null when none does.
            var template = resourceCalculationTemplatesAggregate.Items.FirstOrDefault(i => i.Id == templateId);

            return template;
        }

        public IResourceCalculationTemplate GetTemplateCalendar(Guid projectId, Guid templateId)
        {
            var resourceCalculationTemplatesAggregate = _resourceCalculationTemplatesRepository.GetForRead(
                projectId, false);

            // Same lookup as GetTemplate: the template itself is returned, not any calculated
            // calendar data.
            var template = resourceCalculationTemplatesAggregate.Items.FirstOrDefault(i => i.Id == templateId);

            return template;
        }

        public ITemplateCalendarCalculatedTotals GetTemplateCalendarTotals(Guid projectId, Guid templateId)
        {
            var templateCalendarCalculationResultsRepository = _templateCalendarCalculationResultsRepository.GetForRead(
                projectId, false);

            // Totals are matched on TemplateId rather than on the result's own id. If several
            // results share a template id, only the first one is returned.
            var result = templateCalendarCalculationResultsRepository.Items.FirstOrDefault(r =>
                r.TemplateId == templateId);

            return result;
        }
    }
}
