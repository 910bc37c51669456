/*
 * Pairs a base resource with the unit id removed from its unit per units; both properties have
 * private setters and cannot be reassigned after construction.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceUnitPerUnitRemoved : ProjectRelatedFact
    {
        public BaseResourceUnitPerUnitRemoved(Guid projectId, IBaseResource baseResource, Guid unitId) : base(projectId)
        {
            BaseResource = baseResource;
            UnitId = unitId;
        }

        public IBaseResource BaseResource { get; private set; }
        public Guid UnitId { get; private set; }
    }
}
