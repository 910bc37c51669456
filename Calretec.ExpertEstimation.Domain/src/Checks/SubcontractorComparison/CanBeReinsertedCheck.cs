/*
 * Holds a subcontractor comparison re-insert model and a flag saying whether it can be
 * re-inserted, which starts true.
 */
using System;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Checks.SubcontractorComparison
{
    public class CanBeReinsertedCheck : ProjectRelatedCheck
    {
        #region Constructors

        public CanBeReinsertedCheck(Guid projectId, SubcontractorComparisonReinsertModel comparison)
            : base(projectId)
        {
            Comparison = comparison;
            // Starts true; a caller that finds a reason to refuse has to set it false, since the
            // setter is public.
            CanReinsert = true;
        }

        #endregion Constructors

        #region Properties

        public SubcontractorComparisonReinsertModel Comparison { get; private set; }

        public bool CanReinsert { get; set; }

        #endregion Properties
    }
}
