/*
 * Both public methods read the project's matrices from the repository, find the matrix by id and
 * throw MatrixNotFoundException if it is absent, then project that matrix's define list.
 * GetMatrixDefines copies each define into a list DTO stamped with the collection's version.
 * GetMatrixDefineFunctionMetadata maps each define through ToFunctionMetadataDto into
 * formula-token metadata.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Lists the defines of one matrix, both as plain DTOs and as formula-token metadata.
    /// </summary>
    public class MatrixDefinesQueryDomainService : DomainService, IMatrixDefinesQueryDomainService
    {
        private readonly IMatricesRepository _matricesRepository;

        public MatrixDefinesQueryDomainService(
            IMatricesRepository matricesRepository)
        {
            _matricesRepository = matricesRepository;
        }

        /// <summary>
        /// Gets the specified matrix defines.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="matrixId">The matrix id.</param>
        public MatrixDefineListDto GetMatrixDefines(Guid projectId, Guid matrixId)
        {
            var matrices = _matricesRepository.GetForRead(projectId);
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                // An unknown matrix id throws rather than returning an empty list.
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // Defines keep the order of Items; SortOrder is copied onto each DTO but is not used
            // to sort here.
            var defines
                = matrix
                    .MatrixDefineList
                    .Items
                    .Select(d => new MatrixDefineDto
                    {
                        Name = d.Name,
                        Description = d.Description,
                        Value = d.Value,
                        SortOrder = d.SortOrder
                    })
                    .ToList();

            // VersionHash is the version of the whole matrix collection read above, not a value
            // belonging to this one matrix.
            var dto = new MatrixDefineListDto
            {
                MatrixId = matrixId,
                VersionHash = matrices.Version,
                MatrixDefines = defines
            };

            return dto;
        }

        public DefineTokenMetadataDto[] GetMatrixDefineFunctionMetadata(Guid projectId, Guid matrixId)
        {
            var matrices = _matricesRepository.GetForRead(projectId);
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                // This lookup and its exception are the same as in GetMatrixDefines, so both
                // methods fail the same way for an unknown id.
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // Yields one metadata entry per define in list order; an empty define list gives an
            // empty array.
            return matrix.MatrixDefineList.Items.Select(ToFunctionMetadataDto).ToArray();
        }

        /// <summary>
        /// The "#" prefix gives each define its token name, so a define named Width becomes #Width.
        /// DefineType.Matrix marks the token as coming from a matrix.
        /// </summary>
        private DefineTokenMetadataDto ToFunctionMetadataDto(Entities.MatricesAggregate.MatrixEntity.MatrixDefines.MatrixDefine md)
        {
            return new DefineTokenMetadataDto
            {
                Name = "#" + md.Name,
                Description = md.Description,
                Value = md.Value,
                DefineType = DefineType.Matrix
            };
        }
    }
}
