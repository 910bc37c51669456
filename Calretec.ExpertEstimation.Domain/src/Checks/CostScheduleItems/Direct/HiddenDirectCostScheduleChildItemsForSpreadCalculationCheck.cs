using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct
{
    /// <summary>
    /// Checks if any hidden direct cost schedule items are being referenced by any escalation schedules (which include provisional sums)
    /// 
    /// Ensures escalation schedules (which include provisional sums):
    /// 1) Don't reference any hidden cost schedule items
    /// </summary>
    public class HiddenDirectCostScheduleChildItemsForSpreadCalculationCheck : ProjectRelatedCheck
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HiddenDirectCostScheduleChildItemsForSpreadCalculationCheck(Guid projectId)
            : base(projectId)
        {
        }

        /// <summary>
        /// Id of hidden cost schedule items referenced by escalation schedules, and their corresponding line numbers
        /// </summary>
        public IDictionary<Guid, int> HiddenChildItemIds { get; set; }
    }
}
