/*
 * Carries a project id and one boolean answer, with no logic of its own.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct
{
    /// <summary>
    /// Does parent child relationship exist
    /// </summary>
    public class ParentChildRelationshipExistsCheck : ProjectRelatedCheck
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ParentChildRelationshipExistsCheck(Guid projectId) : base (projectId)
        {
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Defaults to false, and nothing in this class sets it, so it reads false until a caller
        /// assigns it.
        /// </summary>
        public bool Result { get; set; }
        #endregion Properties
    }
}
