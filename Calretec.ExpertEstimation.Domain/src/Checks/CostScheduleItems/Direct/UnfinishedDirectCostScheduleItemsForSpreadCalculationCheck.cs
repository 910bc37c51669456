using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct
{
    /// <summary>
    /// Checks if all direct schedule items have their spread fully calculated
    /// 
    /// Ensures direct schedule items have:
    /// 1) All their children clearly defined - i.e. Escalation schedule and Resource Schedule
    /// 2) All resources calculated - Resource Schedule and BOQ
    /// </summary>
    public class UnfinishedDirectCostScheduleItemsForSpreadCalculationCheck : ProjectRelatedCheck
    {

        #region Constructors

        public UnfinishedDirectCostScheduleItemsForSpreadCalculationCheck(Guid projectId)
            : base(projectId)
        {
        }
        #endregion Constructors
        #region Properties

        /// <summary>
        /// Null until a checker assigns it, so read it only after the check has run.
        /// </summary>
        public IEnumerable<Guid> UnfinishedDirectScheduleItemIds { get; set; }
        #endregion Properties
    }
}
