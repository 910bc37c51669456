using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct
{
    /// <summary>
    /// Checks if any provisional sums have zero quantity
    /// 
    /// Ensures provisional sums:
    /// 1) Don't have zero quantity
    /// </summary>
    public class ZeroQuantityProvisionalSumItemCheck : ProjectRelatedCheck
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ZeroQuantityProvisionalSumItemCheck(Guid projectId)
            : base(projectId)
        {
        }

        /// <summary>
        /// Id of provisional sum cost schedule items having zero quantity, and their corresponding line numbers
        /// </summary>
        public IDictionary<Guid, int> ZeroQuantityProvisionalSumItemIds { get; set; }
    }
}
