/*
 * After a direct cost schedule item's cost estimate is reset, drops direct-cost-estimate project
 * messages that name this item and an estimate line it no longer has. The work is registered as a
 * callback on the unit of work. The estimates and messages are therefore read when that callback
 * runs, not when the fact is handled. The kept messages then replace the whole message set for
 * that source.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ResetsCostEstimate
{
    public class RemoveOrphanedProjectMessages : EventHandlerBase, IHandle<DirectCostScheduleItemCostEstimateReset>
    {
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public RemoveOrphanedProjectMessages(IUnitOfWork unitOfWork,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService)
            :base(unitOfWork)
        {
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }
        
        public void Handle(DirectCostScheduleItemCostEstimateReset fact)
        {
            // Nothing is read or changed at handle time. All reads and the replace happen inside
            // this callback.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId);

                var messages = _projectMessagesQueryDomainService
                    .GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.DirectCostEstimate);

                // If the item's estimate id is not found, the default is used and handled by the
                // branch below.
                var costEstimate = costEstimatesById.GetValueOrDefault(fact.Item.CostEstimateId);

                // With no estimate found, no line counts as current, so every message for this
                // item that has a child id is removed.
                var currentCostEstimateLineIds = costEstimate is not null
                    ? costEstimate.Lines.Select(i => i.Id).ToArray()
                    : Array.Empty<Guid>();

                // A message is removed only when it is for this item, has a child id, and that id
                // is not a current line. Messages without a child id, or for other items, are
                // kept. For example, with lines L1 and L2 and messages for children L1 and L3,
                // only the L3 message goes.
                var messagesToRemove = messages.Where(m => m.EntityId == fact.Item.Id
                                                           && m.ChildEntityId.HasValue
                                                           && !currentCostEstimateLineIds
                                                               .Contains(m.ChildEntityId.Value)
                ).ToArray();

                // This replaces the source's whole message list, so the list must also keep
                // messages for other items under this source. The Except call builds that
                // remaining list.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId,
                    ProjectMessageSource.DirectCostEstimate, messages.Except(messagesToRemove).ToArray());
            });

        }
    }
}
