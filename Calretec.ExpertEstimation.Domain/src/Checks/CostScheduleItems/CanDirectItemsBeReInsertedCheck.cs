/*
 * Holds a project id, a fixed array of direct cost schedule item re-insert models to check, and a
 * result list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems
{
    public class CanDirectItemsBeReInsertedCheck : ProjectRelatedCheck
    {
        public CanDirectItemsBeReInsertedCheck(Guid projectId, IEnumerable<DirectCostScheduleItemReInsertModel> requests) : base(projectId)
        {
            // ToArray takes a snapshot, so later changes to the source sequence don't show here; a
            // null sequence throws.
            Requests = requests.ToArray();

            CheckResults = new List<string>();
        }

        public List<string> CheckResults { get; set; }

        public DirectCostScheduleItemReInsertModel[] Requests { get; set; }
    }
}
