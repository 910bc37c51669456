/*
 * Carries a project id and one boolean answer, which reads false until a caller sets it.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Overhead
{
    public class ParentChildRelationshipExistsCheck : ProjectRelatedCheck
    {
        #region Constructors

        public ParentChildRelationshipExistsCheck(Guid projectId) : base(projectId)
        {
        }

        #endregion Constructors

        #region Properties

        public bool Result { get; set; }
        #endregion Properties
    }
}
