/*
 * Holds a project id, a starting line number fixed at construction, and an array of referring line
 * ids.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems
{
    public class OverheadScheduleItemsRequiringFormulaTransposeCheck : ProjectRelatedCheck
    {
        #region Constructors

        public OverheadScheduleItemsRequiringFormulaTransposeCheck(Guid projectId, int startingAtLineNumber)
            : base(projectId)
        {
            this.StartingAtLineNumber = startingAtLineNumber;
            // Starts as an empty array rather than null. A fixed array can't grow, so recording
            // ids means assigning a new array, and duplicates are kept.
            this.LineIdsReferring = new Guid[0];
        }
        #endregion Constructors

        #region Properties

        public int StartingAtLineNumber { get; private set; }

        public Guid[] LineIdsReferring { get; set; }
        #endregion Properties
    }
}
