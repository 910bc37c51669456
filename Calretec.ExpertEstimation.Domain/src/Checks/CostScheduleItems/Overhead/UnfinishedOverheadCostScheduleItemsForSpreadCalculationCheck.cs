using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Overhead
{
    /// <summary>
    /// Checks if all overhead schedule items have their spread fully calculated
    /// 
    /// Ensures overhead schedule items have:
    /// 1) All their children clearly defined - i.e. Resource Schedule
    /// 2) All resources calculated - Resource Schedule and BOQ
    /// </summary>
    public class UnfinishedOverheadCostScheduleItemsForSpreadCalculationCheck : ProjectRelatedCheck
    {
        #region Constructors

        public UnfinishedOverheadCostScheduleItemsForSpreadCalculationCheck(Guid projectId) : base(projectId)
        {
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Null until a checker assigns it, so read it only after the check has run.
        /// </summary>
        public IEnumerable<Guid> UnfinishedOverheadScheduleItemIds { get; set; }
        #endregion Properties
    }
}
