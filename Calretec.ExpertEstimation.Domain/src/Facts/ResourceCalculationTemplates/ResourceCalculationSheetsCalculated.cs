/*
 * Signals that resource calculation sheets were calculated for a project, and carries nothing but
 * the project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    public class ResourceCalculationSheetsCalculated : ProjectRelatedFact
    {
        public ResourceCalculationSheetsCalculated(Guid projectId) : base(projectId)
        {
        }
    }
}
