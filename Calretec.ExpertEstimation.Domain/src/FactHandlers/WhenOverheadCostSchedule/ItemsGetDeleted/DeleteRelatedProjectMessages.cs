/*
 * When overhead cost schedule items are removed, registers a callback on the unit of work that
 * prunes stored project messages tied to those items. The callback loads the messages of two
 * sources, the overhead cost schedule and the direct cost estimate, takes out the ones matching
 * the removed rows, and then replaces each source's whole message set with what remains.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.ItemsGetDeleted
{
    public class DeleteRelatedProjectMessages : EventHandlerBase,
        IHandle<Facts.OverheadCostSchedule.OverheadCostScheduleItemsRemoved>,
        IHandleFacts
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        public DeleteRelatedProjectMessages(
            IUnitOfWork unitOfWork,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService
        ) : base(unitOfWork)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void Handle(Facts.OverheadCostSchedule.OverheadCostScheduleItemsRemoved fact)
        {
            // The work is wrapped in a callback that captures the fact, so the queries and
            // replacements run when the unit of work invokes it rather than during this handler.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // Schedule messages refer to rows by line number, or by row id below; others are
                // kept.
                var lineNumbers = fact.Items.Select(csi => csi.LineNumber);

                var csDatabaseMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId,
                    ProjectMessageSource.OverheadCostSchedule);
                var itemsToRemove = csDatabaseMessages.Where(pm => pm is
                    OverheadCostScheduleProjectMessageWithLineNumber).Cast<OverheadCostScheduleProjectMessageWithLineNumber>()
                    .Where(pm => pm.LineNumber.HasValue && lineNumbers.Contains(
                            pm.LineNumber.Value))
                    .ToArray();

                // Cost estimate messages are matched by entity id against the removed row ids; the
                // overhead estimates' own messages are stored under the schedule source, so they
                // are matched there too.
                var removedIds = fact.Items.Select(i => i.Id).ToArray();
                var costEstDbMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.DirectCostEstimate);
                var ceItemsToRemove =
                    costEstDbMessages.Where(m => removedIds.Contains(m.EntityId)).ToArray();

                // Schedule messages are pruned in two passes, first the line-number matches, then
                // any message whose entity id is a removed row id.
                csDatabaseMessages.RemoveRange(itemsToRemove);
                csDatabaseMessages.RemoveAll(m => removedIds.Contains(m.EntityId));
                costEstDbMessages.RemoveRange(ceItemsToRemove);
                // Each source is replaced wholesale with its remaining messages, so removal works
                // by leaving entries out of the new set.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId,
                    ProjectMessageSource.OverheadCostSchedule, csDatabaseMessages.ToArray());
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId,
                   ProjectMessageSource.DirectCostEstimate, costEstDbMessages.ToArray());
            });
        }
    }
}
