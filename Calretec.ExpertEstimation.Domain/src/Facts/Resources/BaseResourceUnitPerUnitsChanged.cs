/*
 * Carries a base resource together with a read-only view of its unit per units for a project; both
 * properties are get-only and are set once by the constructor.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceUnitPerUnitsChanged : ProjectRelatedFact
    {
        public BaseResourceUnitPerUnitsChanged
        (
            Guid projectId,
            IBaseResource baseResource,
            IReadOnlyCollection<IResourceUnitPerUnit> unitPerUnits
        ) : base(projectId)
        {
            BaseResource = baseResource;
            UnitPerUnits = unitPerUnits;
        }

        public IBaseResource BaseResource { get; }

        /// <summary>
        /// The read-only interface only blocks changes made through this property; the caller's
        /// underlying collection is stored as given and can still change.
        /// </summary>
        public IReadOnlyCollection<IResourceUnitPerUnit> UnitPerUnits { get; }
    }
}
