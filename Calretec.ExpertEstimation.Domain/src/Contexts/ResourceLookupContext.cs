/*
 * Turns resource and result sequences into dictionaries keyed by Id, so later lookups don't scan
 * the sequences.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Contexts
{
    public class ResourceLookupContext : IResourceLookupContext
    {
        #region Constructors

        public ResourceLookupContext(IEnumerable<IUpdatableResource> resources, IEnumerable<IResourceCalculationResultSummary> resourceResults)
        {
            // A null sequence gives an empty dictionary instead of null, so readers can look up
            // keys without a null test.
            ResourcesById = resources?.ToDictionaryWithCapacity(r => r.Id, r => r) ?? new Dictionary<Guid, IUpdatableResource>();
            ResourceResultsById = resourceResults?.ToDictionaryWithCapacity(r => r.Id, r => r) ?? new Dictionary<Guid, IResourceCalculationResultSummary>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// No setter, so the dictionary can't be replaced, but entries can still be added or
        /// removed through it.
        /// </summary>
        public IDictionary<Guid, IUpdatableResource> ResourcesById { get; }

        public IDictionary<Guid, IResourceCalculationResultSummary> ResourceResultsById { get; }

        #endregion Properties
    }
}
