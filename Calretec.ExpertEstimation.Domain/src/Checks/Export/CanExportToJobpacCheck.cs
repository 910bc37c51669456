/*
 * Carries a project id and the export validation data, plus a message list that starts empty.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Domain.Checks.Export
{
    public class CanExportToJobpacCheck : ProjectRelatedCheck
    {
        #region Constructors

        public CanExportToJobpacCheck(Guid projectId, JobpacExportValidationDto validationDto) : base(projectId)
        {
            this.ValidationDto = validationDto;
            this.Messages = new List<string>();
        }

        #endregion Constructors

        #region Properties

        public JobpacExportValidationDto ValidationDto { get; private set; }

        /// <summary>
        /// Private setter: outside code can add to the list but can't swap it for another or null.
        /// </summary>
        public List<string> Messages { get; private set; }

        #endregion Properties
    }
}
