using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    /// <summary>
    /// Publishes recalculated resource results; both dictionaries are keyed by the result id, so a
    /// result and its resource share the same key.
    /// </summary>
    public class ResourceResultsCalculated : ProjectRelatedFact
    {
        public ResourceResultsCalculated
        (
            Guid projectId,
            Dictionary<Guid, IResourceCalculationResult> resultsThatChangedById,
            Dictionary<Guid, IResource> resourcesForTheResultsThatChangedById,
            bool markAsCalculated,
            bool suppressMessages = false
            ) : base(projectId)
        {
            // SuppressMessages defaults to false, so callers must ask explicitly to silence
            // messages.
            MarkAsCalculated = markAsCalculated;
            ResourcesForTheResultsThatChangedById = resourcesForTheResultsThatChangedById;
            ResultsThatChangedById = resultsThatChangedById;
            SuppressMessages = suppressMessages;
        }

        /// <summary>
        /// Indicates whether or not this set of results should be marks as calculated.
        /// </summary>
        public bool MarkAsCalculated { get; }

        /// <summary>
        /// Indicates if the calculate results was triggered by a change to time, and such the message was very likely already sent. In that case,
        /// we can suppress this.
        /// </summary>
        public bool SuppressMessages { get; }

        /// <summary>
        /// Resource to the results that changed contained in <see cref="ResultsThatChangedById"/>, indexed by the result id
        /// </summary>
        public Dictionary<Guid, IResource> ResourcesForTheResultsThatChangedById { get; set; }

        /// <summary>
        /// The set of results, indexed by id, that has changed and to be persisted.
        /// </summary>
        public Dictionary<Guid, IResourceCalculationResult> ResultsThatChangedById { get; set; }
    }
}
