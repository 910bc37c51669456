/*
 * Base for the resource checks run before export. It implements the check handler interface,
 * leaves Check to each subclass, and supplies the shared lookup of the project's resources from
 * the resource schedule repository.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins {
    public abstract class CheckResourcesBase : CheckHandlerBase, ICarryOutChecks<CanExportToCoinsCheck> {
        private readonly IResourceScheduleRepository _resourceRepository;

        protected CheckResourcesBase(IResourceScheduleRepository resourceRepository) {
            _resourceRepository = resourceRepository;
        }
        public abstract void Check(CanExportToCoinsCheck check);

        /// <summary>
        /// Returns false when the repository yields no schedule or a schedule with no items, and
        /// subclasses then return early without reporting anything. In that case resources may be
        /// null, so callers must not use it.
        /// </summary>
        protected bool TryGetResources(Guid projectId, out IEnumerable<IResource> resources) {
            resources = _resourceRepository.GetForRead(projectId, true)?.ItemsById.Values;

            return !resources.IsNullOrEmpty();
        }
    }
}
