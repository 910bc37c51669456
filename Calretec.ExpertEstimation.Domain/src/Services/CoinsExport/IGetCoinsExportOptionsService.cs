/*
 * Reads the Coins export options for one project and returns them as a dto.
 */
using System;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.Services.CoinsExport
{
    public interface IGetCoinsExportOptionsService
    {
        CoinsExportOptionsDto Execute(Guid projectId);
    }
}
