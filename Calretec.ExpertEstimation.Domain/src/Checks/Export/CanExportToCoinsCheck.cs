/*
 * Carries a project id and the export validation data, plus error and warning lists; it also
 * implements IExportValidationCheck.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.Checks.Export
{
    public class CanExportToCoinsCheck : ProjectRelatedCheck, IExportValidationCheck
    {
        #region Constructors

        public CanExportToCoinsCheck(Guid projectId, CoinsExportValidationDto validationDto) : base(projectId)
        {
            ValidationDto = validationDto;
        }
        #endregion Constructors

        #region Properties

        public CoinsExportValidationDto ValidationDto { get; }
        #endregion Properties

        /// <summary>
        /// The list is created inline and the property has no setter, so it can be added to but
        /// never replaced or made null.
        /// </summary>
        public List<string> Errors { get; } = new List<string>();

        public List<string> Warnings { get; } = new List<string>();
    }
}
