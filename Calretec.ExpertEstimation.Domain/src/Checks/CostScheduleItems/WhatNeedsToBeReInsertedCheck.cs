/*
 * Pairs one direct cost schedule item with its re-insert model under a project id, so both can be
 * passed along as a single check object.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems
{
    public class WhatNeedsToBeReInsertedCheck : ProjectRelatedCheck
    {
        public WhatNeedsToBeReInsertedCheck(Guid projectId, IDirectCostScheduleItem directCostScheduleItem,
            DirectCostScheduleItemReInsertModel directCostScheduleItemReInsertModel) : base(projectId)
        {
            // Neither argument is tested for null, so either property may hold null if the caller
            // passed null.
            DirectCostScheduleItem = directCostScheduleItem;
            DirectCostScheduleItemReInsertModel = directCostScheduleItemReInsertModel;
        }

        public IDirectCostScheduleItem DirectCostScheduleItem { get; set; }

        public DirectCostScheduleItemReInsertModel DirectCostScheduleItemReInsertModel { get; set; }
    }
}
