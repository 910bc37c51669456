/*
 * Declares saving a matrix's define list and pasting define lists. Paste takes only a project id
 * and a paste DTO, with no matrix id.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IMatrixDefineUpdateDomainService
    {
        SaveMatrixDefinesResponse Update(Guid projectId, Guid matrixId, MatrixDefineListDto matrixDefinesList);
        PasteMatrixDefinesResponse Paste(Guid projectId, MatrixDefineListPasteDto matrixDefineList);
    }
}
