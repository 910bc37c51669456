/*
 * Holds a project id, the line number to start from, and a set of line ids that refer to it, which
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems
{
    public class DirectScheduleItemsRequiringFormulaTransposeCheck : ProjectRelatedCheck
    {
        #region Constructors

        public DirectScheduleItemsRequiringFormulaTransposeCheck(Guid projectId, int startingAtLineNumber)
            : base(projectId)
        {
            this.StartingAtLineNumber = startingAtLineNumber;
            this.LineIdsReferring = new HashSet<Guid>();
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set once by the constructor; the private setter means no outside code can change it
        /// later.
        /// </summary>
        public int StartingAtLineNumber { get; private set; }

        /// <summary>
        /// A HashSet, so adding the same id twice leaves one entry.
        /// </summary>
        public HashSet<Guid> LineIdsReferring { get; set; }
        #endregion Properties
    }
}
