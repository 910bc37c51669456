/*
 * Holds the resources to test, keyed by id, with an empty result list and an empty set of resource
 * ids found referenced.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Checks.Resources
{
    public class AreBeingReferencedCheck : ProjectRelatedCheck
    {
        #region Constructors

        public AreBeingReferencedCheck(Guid projectId, IDictionary<Guid, IResource> resourcesToCheck)
            : base(projectId)
        {
            ResourcesToCheck = resourcesToCheck;

            CheckResults = new List<string>();
            // Being a set, a resource id recorded more than once is held only once.
            ResourcesIdsBeingReferenced = new HashSet<Guid>();
        }
        #endregion Constructors
        public IDictionary<Guid, IResource> ResourcesToCheck { get; set; }

        public List<string> CheckResults { get; set; }

        public HashSet<Guid> ResourcesIdsBeingReferenced { get; set; }
    }
}
