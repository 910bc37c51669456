/*
 * When direct cost schedule items are removed, this handler drops the project messages that refer
 * to them from two message sources. Handle does no work at once: it registers a callback with the
 * unit of work, and the lookup and replacement run only when that callback is invoked. Inside the
 * callback, each source's messages are read, the matching ones are taken out, and the remaining
 * list replaces the whole source.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class DeleteRelatedProjectMessages : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        public DeleteRelatedProjectMessages(IUnitOfWork unitOfWork,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService)
            : base(unitOfWork)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                var lineNumbers = fact.Items.Select(csi => csi.LineNumber);
                var messages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.DirectCostSchedule);
                var toRemove = messages.Where(pm => pm is DirectCostScheduleProjectMessageWithLineNumber)
                    .Cast<DirectCostScheduleProjectMessageWithLineNumber>()
                    .Where(pm => pm.LineNumber.HasValue && lineNumbers.Contains(pm.LineNumber.Value)).ToArray();

                // Cost estimate messages are matched by the removed items' Id values against each
                // message's EntityId.
                var removedIds = fact.Items.Select(i => i.Id).ToArray();
                var costEstimatesMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.DirectCostEstimate);
                var costEstimatesMessagesToRemove = costEstimatesMessages.Where(m => removedIds.Contains(m.EntityId)).ToArray();

                // Both removal sets were already copied with ToArray, so the filters are not
                // re-evaluated against lists that are being changed.
                messages.RemoveRange(toRemove);
                costEstimatesMessages.RemoveRange(costEstimatesMessagesToRemove);

                // Each replace call writes the full remaining list for its source. This is how the
                // removals are applied, rather than by deleting single messages.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId,
                    ProjectMessageSource.DirectCostSchedule,
                    messages.ToArray());

                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId,
                    ProjectMessageSource.DirectCostEstimate,
                    costEstimatesMessages.ToArray());
            });
        }
    }
}
