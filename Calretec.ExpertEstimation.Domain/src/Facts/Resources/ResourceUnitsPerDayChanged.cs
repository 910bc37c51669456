/*
 * Snapshots a base resource's id and units-per-day value instead of keeping the resource itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUnitsPerDayChanged : ProjectRelatedFact
    {
        public ResourceUnitsPerDayChanged(Guid projectId, IBaseResource resource) : base(projectId)
        {
            // A null resource throws a NullReferenceException here, and because both values are
            // value types, later edits to the resource do not alter this fact.
            ResourceId = resource.Id;
            UnitsPerDay = resource.UnitsPerDay;
        }

        public Guid ResourceId { get; private set; }
        public decimal? UnitsPerDay { get; private set; }
    }
}
