/*
 * Reports calculation results removed from a project's resources.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceResultsRemoved : ProjectRelatedFact
    {
        public ResourceResultsRemoved(Guid projectId, IEnumerable<IResourceCalculationResult> removedResourceResults) : base(projectId)
        {
            RemovedResourceResults = removedResourceResults;
        }

        /// <summary>
        /// Kept as IEnumerable; a lazily evaluated query passed in runs again on each enumeration,
        /// and only derived facts can reassign it.
        /// </summary>
        public IEnumerable<IResourceCalculationResult> RemovedResourceResults { get; protected set; }
    }
}
