using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.Resources
{
    /// <summary>
    /// Checks if all group resources have their spread fully calculated
    /// 
    /// Ensures group resources have:
    /// 1) All their children clearly defined - i.e. Escalation schedule
    /// 2) All resources calculated - BOQ
    /// </summary>
    public class UnfinishedGroupResourcesForSpreadCalculationCheck : ProjectRelatedCheck
    {
        public UnfinishedGroupResourcesForSpreadCalculationCheck(Guid projectId)
            : base(projectId)
        {
        }

        /// <summary>
        /// Null until a checker assigns it, so read it only after the check has run.
        /// </summary>
        public IEnumerable<Guid>UnfinishedGroupResourceIds { get; set; }
    }
}
