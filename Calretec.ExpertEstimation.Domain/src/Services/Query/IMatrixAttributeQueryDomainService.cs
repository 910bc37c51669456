/*
 * Declares queries over a matrix's attributes: the attribute entities themselves, and define-token
 * metadata either for one matrix item or for the matrix template.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IMatrixAttributeQueryDomainService
    {
        MatrixAttribute[] GetAttributes(Guid projectId, Guid matrixId);
        /// <summary>
        /// The item is picked out by two decimal coordinates, horizontal then vertical. The
        /// template variant below takes no coordinates.
        /// </summary>
        DefineTokenMetadataDto[] GetMatrixItemAttributeFunctionMetadata(Guid projectId, Guid matrixId,
                                                                        decimal horizontal, decimal vertical);
        DefineTokenMetadataDto[] GetMatrixAttributeFunctionMetadataForTemplate(Guid projectId, Guid matrixId);
    }
}
