/*
 * Exports a project, given by id, to a Coins export model using the options in the supplied dto.
 */
using System;

using Calretec.ExpertEstimation.ImportExport.Coins;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.Services.CoinsExport
{
    public interface IExportToCoinsService
    {
        CoinsExportModel ExportProject(Guid projectId, CoinsExportDto dto);
    }
}
