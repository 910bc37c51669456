/*
 * Reports resource calculation templates removed from a project, typed as
 * IResourceCalculationTemplate, together with a flag the caller supplies.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    public class ResourceCalculationTemplatesDeleted : ProjectRelatedFact
    {

        public IResourceCalculationTemplate[] DeletedResourceCalculationTemplate { get; set; }
        /// <summary>
        /// Set by the caller and not computed from the deleted array; the private setter fixes it
        /// once the fact is constructed.
        /// </summary>
        public bool HasTemplates { get; private set; }

        public ResourceCalculationTemplatesDeleted
        (
            Guid projectId,
            IResourceCalculationTemplate[] deletedResourceCalculationTemplate,
            bool hasTemplates
        ) : base(projectId)
        {
            DeletedResourceCalculationTemplate = deletedResourceCalculationTemplate;
            HasTemplates = hasTemplates;
        }
    }
}
