/*
 * Carries the whole ResourceCalculationTemplate entity for a calculation sheet update, with no
 * separate sheet value; the private setter stops the template reference from being reassigned
 * after construction.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    public class ResourceCalculationTemplateCalculationSheetUpdated : ProjectRelatedFact
    {
        public ResourceCalculationTemplateCalculationSheetUpdated
        (
            Guid projectId,
            ResourceCalculationTemplate template
        ) : base(projectId)
        {
            Template = template;
        }

        public ResourceCalculationTemplate Template { get; private set; }
    }
}
