/*
 * Checks whether a project can be exported to Coins against the validation dto, and returns the
 * outcome as a CanExportToCoinsCheck.
 */
using System;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.Services.CoinsExport
{
    public interface IValidateCoinsExportService
    {
        CanExportToCoinsCheck Execute(Guid projectId, CoinsExportValidationDto validationDto);
    }
}
