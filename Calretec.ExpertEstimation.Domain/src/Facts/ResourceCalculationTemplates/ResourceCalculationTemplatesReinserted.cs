/*
 * Carries ResourceCalculationTemplate entities put back into a project. It has the same shape as
 * ResourceCalculationTemplatesAdded but is a distinct type, so subscribers can tell a reinsertion
 * from a fresh add.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    /// <summary>
    /// Triggered when the undo/redo is executed (primarily)
    /// </summary>
    public class ResourceCalculationTemplatesReinserted : ProjectRelatedFact
    {
        public ResourceCalculationTemplate[] NewResourceCalculationTemplate { get; set; }

        public ResourceCalculationTemplatesReinserted(Guid projectId, ResourceCalculationTemplate[] newResourceCalculationTemplate) : base(projectId)
        {
            NewResourceCalculationTemplate = newResourceCalculationTemplate;
        }
    }
}
