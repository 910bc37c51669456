/*
 * Holds a project id, an optional code set id, and a message list that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.Export
{
    public class CanExportToExpertProjectCheck : ProjectRelatedCheck
    {
        #region Constructors

        public CanExportToExpertProjectCheck(Guid projectId, Guid? codeSetId) : base(projectId)
        {
            this.CodeSetId = codeSetId;
            this.Messages = new List<string>();
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Nullable and set only by the constructor, so it stays null when the caller passes null.
        /// </summary>
        public Guid? CodeSetId { get; private set; }

        public List<string>Messages { get; private set; }
        #endregion Properties
    }
}
