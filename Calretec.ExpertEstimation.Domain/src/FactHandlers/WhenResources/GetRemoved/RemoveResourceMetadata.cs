/*
 * Handles a ResourcesRemoved fact by registering a callback on the unit of work that deletes the
 * project's resource-metadata messages tied to any removed resource. Nothing is removed during
 * Handle itself; the closure keeps the fact and reads its resources only when the callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    /// <summary>
    /// Removes resource-metadata project messages for the removed resources, deferred to the
    /// project-message update callback.
    /// </summary>
    public class RemoveResourceMetadata : EventHandlerBase, IHandle<ResourcesRemoved>
    {

        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        public RemoveResourceMetadata(IUnitOfWork unitOfWork, IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
        {
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void Handle(ResourcesRemoved fact)
        {
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // A HashSet gives constant-time lookups while the predicate is tested against each
                // message.
                HashSet<Guid> entityIds = new(fact.Resources.Select(r => r.Id));
                // Both conditions must hold, so messages from other sources about the same
                // resources are kept, and an empty removal set matches nothing.
                _projectMessageManagementDomainService.RemoveSimilarMessages(
                    fact.ProjectId, 
                    pm => entityIds.Contains(pm.EntityId) && pm.Source == ProjectMessageSource.ResourcesMetadata);
            });
        }
    }
}
