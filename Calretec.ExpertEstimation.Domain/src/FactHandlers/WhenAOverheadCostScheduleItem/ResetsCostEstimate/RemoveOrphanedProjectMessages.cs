/*
 * Clears stale project messages after an overhead item's cost estimate is reset. Handle only
 * registers a callback on the unit of work. When the callback runs, it reads the project's
 * DirectCostSchedule messages and the current estimate map. It then drops messages for this item
 * that name a line the current estimate lacks and writes the remainder back as that source's full
 * message list.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ResetsCostEstimate
{
    /// <summary>
    /// When an overhead cost schedule item's cost estimate is replaced, ensure any messages related to previous cost estimate lines
    /// are removed.
    /// </summary>
    public class RemoveOrphanedProjectMessages: EventHandlerBase, IHandle<OverheadCostScheduleItemCostEstimateReset>
    {
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public RemoveOrphanedProjectMessages(IUnitOfWork unitOfWork, 
            IProjectMessageManagementDomainService projectMessageManagementDomainService, 
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(OverheadCostScheduleItemCostEstimateReset fact)
        {
            // Nothing is read when Handle runs. The lambda captures the fact and queries estimates
            // and messages only when the unit of work invokes it.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                var costEstimates = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId, false);
                var projectMessagesForSource = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId,
                    ProjectMessageSource.DirectCostSchedule);

                var currentCostEstimate = costEstimates.GetValueOrDefault(fact.Item.CostEstimateId);
                // A missing estimate gives an empty id list, so every message on this item that
                // names a child entity is dropped.
                var currentCostEstimateLineIds = currentCostEstimate == null ? new Guid[0] : currentCostEstimate.Lines.Select(i => i.Id).ToArray();
                // Suppose item X has current lines L1 and L2, and the messages are (X, L1), (X,
                // L3), (X, none) and (Y, L3). Only (X, L3) is removed; messages with no child id,
                // or for other items, stay.
                var messagesToRemove = projectMessagesForSource.Where(m => m.EntityId == fact.Item.Id &&
                        m.ChildEntityId.HasValue && 
                        !currentCostEstimateLineIds.Contains(m.ChildEntityId.Value)).ToArray();

                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId, ProjectMessageSource.DirectCostSchedule,
                    projectMessagesForSource.Except(messagesToRemove).ToArray());
            });
        }
    }
}
