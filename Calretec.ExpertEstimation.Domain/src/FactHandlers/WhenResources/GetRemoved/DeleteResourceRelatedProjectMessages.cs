/*
 * Handles ResourcesRemoved by registering a callback on the unit of work, so the cleanup runs when
 * the unit of work invokes its project-message updates, not during Handle. The callback loads the
 * project's messages for the Resources source and drops those whose EntityId belongs to a removed
 * resource. It then writes the remaining list back as the full set for that source.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    public class DeleteResourceRelatedProjectMessages : EventHandlerBase, IHandle<ResourcesRemoved>
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        public DeleteResourceRelatedProjectMessages(IUnitOfWork unitOfWork, IProjectMessagesQueryDomainService projectMessagesQueryDomainService, IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void Handle(ResourcesRemoved fact)
        {
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // Lazy: fact.Resources is enumerated again for each message tested below.
                var ids = fact.Resources.Select(csi => csi.Id);
                var projectMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.Resources);

                // Materialized into an array before RemoveRange, so the filter has finished
                // evaluating before projectMessages is changed.
                var projectMessagesForRemoval = projectMessages.Where(pm => ids.Contains(pm.EntityId)).ToArray();
                projectMessages.RemoveRange(projectMessagesForRemoval);

                // Replaces every Resources-source message for the project with the survivors, so
                // messages for resources that were not removed are written back unchanged.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId, ProjectMessageSource.Resources, projectMessages.ToArray());
            });
        }
    }
}
