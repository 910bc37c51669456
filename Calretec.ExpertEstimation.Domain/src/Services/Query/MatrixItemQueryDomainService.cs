/*
 * Answers queries about the items of one matrix in a project. For a paste, each copied item is
 * checked against the existing items, first by vertical and horizontal location and then by a
 * case-insensitive name. One conflict DTO is built per clipboard model that matches something. For
 * a location match, a comparer over the matrix's templates and attributes supplies the field-level
 * differences. The two GetMatrixItems overloads load the matrix, its calculation results (keyed by
 * matrix name) and its spread results (keyed by matrix id), then hand all three to the DTO
 * service. The overloads differ on a missing matrix: one returns null and the other throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.EquivalenceComparers;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using static Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate.SpreadResults;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class MatrixItemQueryDomainService : DomainService, IMatrixItemQueryDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixDtoDomainService _matrixDtoDomainService;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;

        /// <summary>
        /// The repositories are injected and only ever opened with GetForRead, so no query here
        /// changes stored data.
        /// </summary>
        public MatrixItemQueryDomainService(
            IMatricesRepository matricesRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            IMatrixDtoDomainService matrixDtoDomainService)
        {
            _matricesRepository = matricesRepository;
            _matrixDtoDomainService = matrixDtoDomainService;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _spreadResultsRepository = spreadResultsRepository;
        }

        /// <summary>
        /// Given a collection of copied matrix items, gets a collection of DTOs describing any conflicts that would be created if those matrix items were pasted to this matrix.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="matrixId">The matrix id.</param>
        /// <param name="matrixItemClipboardModels">Collection of copied matrix items.</param>
        public MatrixItemConflictDto[] GetMatrixItemConflicts(Guid projectId, Guid matrixId, IReadOnlyCollection<MatrixItemClipboardModel> matrixItemClipboardModels)
        {
            // A null or empty clipboard returns at once, without touching any repository.
            if (matrixItemClipboardModels.IsNullOrEmpty())
            {
                return Array.Empty<MatrixItemConflictDto>();
            }

            var matrices = _matricesRepository.GetForRead(projectId);
            // Unlike the other lookups here, an unknown matrix gives an empty result rather than
            // an exception.
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                return Array.Empty<MatrixItemConflictDto>();
            }

            var response = new List<MatrixItemConflictDto>();

            foreach (var matrixItemClipboardModel in matrixItemClipboardModels)
            {
                // Only the first item at the same location and the first item with the same name
                // are kept. Each clipboard model rescans the whole item list.
                var locationMatchedMatrixItem = matrix.MatrixItemList.Items.FirstOrDefault(item => LocationIsMatch(matrixItemClipboardModel, item.Location));
                var nameMatchedMatrixItem = matrix.MatrixItemList.Items.FirstOrDefault(item => NameIsMatch(item.MatrixItemName, matrixItemClipboardModel.Name));

                // With no location match, the model is reported only if some item has its name. A
                // model that matches neither location nor name adds no entry.
                if (locationMatchedMatrixItem == null)
                {
                    if (nameMatchedMatrixItem != null)
                    {
                        AddNameOnlyMatchConflict(response, matrixItemClipboardModel, nameMatchedMatrixItem);
                    }
                    continue;
                }

                AddLocationMatchConflict(matrix, response, matrixItemClipboardModel, locationMatchedMatrixItem, nameMatchedMatrixItem);
            }

            return response.ToArray();
        }

        /// <summary>
        /// Builds one conflict for a clipboard model whose location is already taken. The comparer
        /// must run Compare before IsEqual, ControlValues and ComparisonValues are read.
        /// </summary>
        private static void AddLocationMatchConflict(IMatrix matrix, List<MatrixItemConflictDto> response, MatrixItemClipboardModel matrixItemClipboardModel, MatrixItem locationMatchedMatrixItem, MatrixItem nameMatchedMatrixItem)
        {
            var comparer = new MatrixItemClipboardComparer(matrix.MatrixCostEstimateTemplateList.Items, matrix.MatrixAttributeList.Items);

            var conflictType = MatrixItemConflictType.Location;
            comparer.Compare(matrixItemClipboardModel, locationMatchedMatrixItem);

            // The name flag is added only when the name match is a different item from the one at
            // the location, judged by Location reference. If the item at the target cell also has
            // the same name, the conflict stays Location only.
            if (nameMatchedMatrixItem != null && !ReferenceEquals(locationMatchedMatrixItem.Location, nameMatchedMatrixItem.Location))
            {
                conflictType |= MatrixItemConflictType.Name;
            }

            // Location is downgraded to Equivalent only when the comparer found no differences and
            // no name flag was added. For example, equal content plus a name clash elsewhere stays
            // Location and Name.
            if (comparer.IsEqual && conflictType == MatrixItemConflictType.Location)
            {
                conflictType = MatrixItemConflictType.Equivalent;
            }

            // The Existing location fields describe the occupied target cell. The two difference
            // texts come from the comparer's values for the existing item and the copied one.
            response.Add(new MatrixItemConflictDto
            {
                ClipboardModelId = matrixItemClipboardModel.ClipboardModelId,
                Conflict = conflictType,
                ExistingMatrixItemName = locationMatchedMatrixItem.MatrixItemName,
                ExistingVertical = locationMatchedMatrixItem.Location.Vertical,
                ExistingHorizontal = locationMatchedMatrixItem.Location.Horizontal,
                ExistingDifferences = comparer.ControlValues,
                NewDifferences = comparer.ComparisonValues,
                NameConflict = GetNameConflictDifference(nameMatchedMatrixItem),
            });
        }

        /// <summary>
        /// In a name-only conflict, the Existing name and location fields are copied from the
        /// clipboard model. The clashing item's name and position reach the caller only through
        /// NameConflict.
        /// </summary>
        private static void AddNameOnlyMatchConflict(List<MatrixItemConflictDto> response, MatrixItemClipboardModel matrixItemClipboardModel, MatrixItem conflictingMatrixItem)
        {
            response.Add(new MatrixItemConflictDto
            {
                ClipboardModelId = matrixItemClipboardModel.ClipboardModelId,
                Conflict = MatrixItemConflictType.Name,
                ExistingMatrixItemName = matrixItemClipboardModel.Name,
                ExistingVertical = matrixItemClipboardModel.Vertical,
                ExistingHorizontal = matrixItemClipboardModel.Horizontal,
                ExistingDifferences = "No differences",
                NewDifferences = "No differences",
                NameConflict = GetNameConflictDifference(conflictingMatrixItem),
            });
        }

        /// <summary>
        /// Formats the clashing item's name and its vertical and horizontal position into the
        /// resource message. A null item gives an empty string, which is what a conflict with no
        /// name match carries.
        /// </summary>
        private static string GetNameConflictDifference(MatrixItem conflictingMatrixItem)
            => conflictingMatrixItem != null
                ? Resources.MatrixItemNameConflictFormattedMessage.FormatWith(conflictingMatrixItem.MatrixItemName, conflictingMatrixItem.Location.Vertical, conflictingMatrixItem.Location.Horizontal)
                : string.Empty;


        /// <summary>
        /// Both coordinates must be equal. An item that shares only the vertical or only the
        /// horizontal position is not a match.
        /// </summary>
        private static bool LocationIsMatch(MatrixItemClipboardModel clipboardModel, MatrixItemLocation location)
            => clipboardModel.Vertical == location.Vertical && clipboardModel.Horizontal == location.Horizontal;

        /// <summary>
        /// The comparison is case-insensitive under the current culture, so "Wall" and "WALL"
        /// match. Two null names also compare as equal.
        /// </summary>
        private static bool NameIsMatch(string existingName, string newName)
            => string.Equals(existingName, newName, StringComparison.CurrentCultureIgnoreCase);

        /// <summary>
        /// Gets all the matrix items for the given matrixId for the project.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="matrixId">The matrix id.</param>
        public MatrixWithItemsDto GetMatrixItems(Guid projectId, Guid matrixId)
        {
            // Returns the items of one matrix, together with that matrix's calculation and spread
            // results.
            var matrices = _matricesRepository.GetForRead(projectId);

            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                // Callers must handle null here, because this overload does not throw for an
                // unknown matrix.
                return null;
            }

            // Results are indexed by matrix name, and the matrix is later found by its Name rather
            // than its id. A matrix with no stored results therefore gets null from
            // GetValueOrDefault.
            var calculationResults = _matricesCalculationResultsRepository
                .GetForRead(projectId)
                .ItemsById.Values
                .ToDictionaryWithCapacity(r => r.MatrixName);

            var spreadResults = _spreadResultsRepository.GetForRead(projectId);
            MatrixSpreadResults matrixSpreadResult = null;
            // The by-id map can itself be null, and in that case no spread result is passed.
            if (spreadResults.ProjectSpreadResult.MatrixSpreadResultsByMatrixId != null)
            {
                // A matrix with no entry in the map gets a null spread result rather than an
                // exception.
                matrixSpreadResult = !spreadResults.ProjectSpreadResult.MatrixSpreadResultsByMatrixId.ContainsKey(matrix.Id)
                    ? null
                    : spreadResults.ProjectSpreadResult.MatrixSpreadResultsByMatrixId[matrix.Id];
            }

            return _matrixDtoDomainService.ToMatrixWithItemsDto(
                projectId,
                matrix,
                calculationResults.GetValueOrDefault(matrix.Name),
                matrixSpreadResult);
        }

        /// <summary>
        /// Gets the specified matrix item ids for the given matrixId for the given project.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="matrixId">The matrix id.</param>
        /// <param name="matrixItemIds">The matrix item ids.</param>
        public MatrixWithItemsDto GetMatrixItems(Guid projectId, Guid matrixId, List<Guid> matrixItemIds)
        {
            // This overload throws for an unknown matrix instead of returning null.
            var matrices = _matricesRepository.GetForRead(projectId);

            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var calculationResults = _matricesCalculationResultsRepository
                .GetForRead(projectId)
                .ItemsById.Values
                .ToDictionaryWithCapacity(r => r.MatrixName);

            var spreadResult = _spreadResultsRepository.GetForRead(projectId);

            MatrixSpreadResults matrixSpreadResult = null;
            if (spreadResult.ProjectSpreadResult.MatrixSpreadResultsByMatrixId != null)
            {
                // TryGetValue does the check and the read in one step. A missing id again gives a
                // null spread result.
                matrixSpreadResult = !spreadResult.ProjectSpreadResult.MatrixSpreadResultsByMatrixId.TryGetValue(matrix.Id, out var spreadResults)
                    ? null
                    : spreadResults;
            }

            // The requested item ids go to the DTO service, which decides how to use them. The
            // matrix and its results are loaded the same way as in the other overload.
            return _matrixDtoDomainService.ToMatrixWithItemsDto(
                projectId,
                matrix,
                calculationResults.GetValueOrDefault(matrix.Name),
                matrixSpreadResult,
                matrixItemIds);
        }
    }
}
