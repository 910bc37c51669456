/*
 * Carries a resource whose unit changed, together with its original unit string; the new unit must
 * be read from the resource itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUnitChanged : ProjectRelatedFact
    {
        public ResourceUnitChanged(Guid projectId, IResource resource, string originalUnit) : base(projectId)
        {
            Resource = resource;
            OriginalUnit = originalUnit;
        }

        public IResource Resource { get; set; }
        public string OriginalUnit { get; set; }
    }
}
