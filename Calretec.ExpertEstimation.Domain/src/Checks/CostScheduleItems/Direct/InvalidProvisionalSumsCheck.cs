using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct
{
    /// <summary>
    /// Checks if all provisional sums have all their escalation schedules defined
    /// 
    /// Ensures provisional sums:
    /// 1) At most one cash flow escalation based schedule for each project cashflow scenario
    /// 2) At most one custom escalation based schedule for each custom escalation schedule
    /// </summary>
    public class InvalidProvisionalSumsCheck : ProjectRelatedCheck
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public InvalidProvisionalSumsCheck(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Ids of invalid provisional sum cost schedule items, and their corresponding line numbers
        /// </summary>
        public IDictionary<Guid, int> InvalidProvisionalSumLineNumbersByItemId { get; set; }
    }
}
