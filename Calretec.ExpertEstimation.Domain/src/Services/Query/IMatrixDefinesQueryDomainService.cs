/*
 * Declares queries for a matrix's define list and for the define-token metadata of that matrix,
 * each scoped by project and matrix id.
 */
using System;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IMatrixDefinesQueryDomainService
    {
        MatrixDefineListDto GetMatrixDefines(Guid projectId, Guid matrixId);
        DefineTokenMetadataDto[] GetMatrixDefineFunctionMetadata(Guid projectId, Guid matrixId);
    }
}
