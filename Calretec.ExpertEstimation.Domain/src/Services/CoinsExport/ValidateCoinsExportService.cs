/*
 * Runs the can-export-to-Coins check for a project and the given validation data through
 * DomainChecks, then returns the check object so callers can read its outcome.
 */
using System;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.Services.CoinsExport
{
    public sealed class ValidateCoinsExportService : DomainService, IValidateCoinsExportService
    {
        public CanExportToCoinsCheck Execute(Guid projectId, CoinsExportValidationDto validationDto)
        {
            var check = new CanExportToCoinsCheck(projectId, validationDto);

            DomainChecks.Check(check);

            return check;
        }
    }
}
