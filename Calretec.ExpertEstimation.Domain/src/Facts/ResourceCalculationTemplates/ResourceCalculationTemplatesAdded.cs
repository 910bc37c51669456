/*
 * Carries an array of newly added ResourceCalculationTemplate entities for a project.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    public class ResourceCalculationTemplatesAdded : ProjectRelatedFact
    {
        /// <summary>
        /// Stored as passed, so null or empty input is accepted without checks, and later changes
        /// to the caller's array show through.
        /// </summary>
        public ResourceCalculationTemplate[] NewResourceCalculationTemplates { get; set; }

        public ResourceCalculationTemplatesAdded
            (Guid projectId, ResourceCalculationTemplate[] newResourceCalculationTemplates) : base(projectId)
        {
            NewResourceCalculationTemplates = newResourceCalculationTemplates;
        }
    }
}
