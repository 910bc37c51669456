/*
 * Removes resource-sourced project messages that belong to deleted resource calculation templates.
 * Handle does no work itself; it registers a callback with the unit of work. Later, the callback
 * reads the project's Resources messages and drops those whose EntityId is a deleted template's
 * id. It then replaces the source's full message set with the rest.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate.GetsDeleted
{
    public class DeleteRelatedProjectMessages : EventHandlerBase, IHandle<ResourceCalculationTemplatesDeleted>,
        IHandleFacts
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        public DeleteRelatedProjectMessages(
            IUnitOfWork unitOfWork,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void Handle(ResourceCalculationTemplatesDeleted fact)
        {
            // The closure captures the fact, so ids and messages are read when the callback runs,
            // not when the fact is handled.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                var calcTemplateIds = fact.DeletedResourceCalculationTemplate.Select(i => i.Id).ToArray();

                var projectMessages =
                    _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId,
                        ProjectMessageSource.Resources);

                // ToArray materializes the matches before removal, because standard collections do
                // not allow removing items while a lazy query over them is being enumerated.
                var applicableSourceIds = projectMessages
                    .Where(pm => calcTemplateIds.Contains(pm.EntityId))
                    .ToArray();
                projectMessages.RemoveRange(applicableSourceIds);

                // Replaces rather than deletes: e.g. messages for T1, T2 and T3 with T2 deleted
                // leave T1 and T3 as the source's whole set.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId,
                    ProjectMessageSource.Resources, projectMessages.ToArray());
            });
        }
    }
}
