/*
 * Carries a project id, the direct cost schedule item update requests to check, and a list of
 * result strings that starts empty and that nothing in this class adds to.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems
{
    public class CanBeUpdatedCheck : ProjectRelatedCheck
    {
        public CanBeUpdatedCheck(Guid projectId, UpdateDirectCostScheduleItemRequest[] updateRequests) : base(projectId)
        {
            // The caller's array reference is stored as is, so later changes to its elements show
            // through here.
            UpdateRequests = updateRequests;

            CheckResults = new List<string>();
        }

        public List<string> CheckResults { get; set; }

        public UpdateDirectCostScheduleItemRequest[] UpdateRequests { get; set; }
    }
}
