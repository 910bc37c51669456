/*
 * Declares resource substitution and its reversal. Substitution swaps a set of resource ids for
 * one substitute, given the project's current locks.
 */
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IResourceSubstitutionDomainService
    {
        SubstituteResourceResponse SubstituteResource(
            Guid projectId,
            IEnumerable<Guid> resourceIdsToSubstitute,
            Guid substituteResourceId,
            IEnumerable<LockDto> projectLocks);

        /// <summary>
        /// Restoring is keyed only by an undoable operation id, with no project or resource ids.
        /// </summary>
        RestoreResourcesResponse RestoreResources(Guid undoableOperationId);
    }
}
