/*
 * Finds matrix items that more than one direct cost schedule item points to and maps each such
 * item's matrix item Id to its identifier. Shared identifiers are grouped by matrix name, each
 * name is resolved to a project matrix, and each item name to an item of that matrix. The finished
 * map replaces check.MatrixItemIdentifiersByMatrixItemId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfMatrixItems.AreUsedMoreThanOnce
{
    public class CheckDirectScheduleItems : CheckHandlerBase, ICarryOutChecks<AreMatrixItemsSharedCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IMatricesRepository _matricesRepository;

        public CheckDirectScheduleItems(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IMatricesRepository matricesRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _matricesRepository = matricesRepository;
        }

        public void Check(AreMatrixItemsSharedCheck check)
        {
            var directCostScheduleItems = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values;

            var matrices = _matricesRepository.GetForRead(check.ProjectId).ItemsById.Values;

            // Schedule items with no identifier are dropped first; grouping the rest by equality
            // and keeping groups of more than one finds the shared ones. For example, schedule
            // identifiers (Walls, Brick) twice, (Walls, Block) once and (Roof, Tile) twice give {
            // Walls: [Brick], Roof: [Tile] }.
            var matrixItemIdentifiersByMatrixName = directCostScheduleItems
                .WithoutNullElements(i => i.MatrixItemIdentifier)
                .Select(i => i.MatrixItemIdentifier)
                .GroupBy(m => m)
                .Where(m => m.Count() > 1)
                .Select(m => m.Key)
                .Distinct()
                .GroupBy(m => m.MatrixName)
                .ToDictionary(k => k.Key, v => v.ToArray());

            var matrixItemIdentifiersByMatrixItemId = new Dictionary<Guid, MatrixItemIdentifier>();

            var matricesByName = matrices.ToDictionaryWithCapacity(m => m.Name);

            // Caches a name-to-item lookup per matrix Id so that each matrix's item list is
            // indexed only once.
            var matrixItemByMatrixIdByMatrixItemName = new Dictionary<Guid, Dictionary<string, MatrixItem>>();

            foreach (var kvp in matrixItemIdentifiersByMatrixName)
            {
                // Identifiers naming a matrix not among the project's matrices are skipped without
                // error, as are item names not found in that matrix below.
                if (matricesByName.TryGetValue(kvp.Key, out var matrix))
                {
                    var matrixItemByMatrixItemName = matrixItemByMatrixIdByMatrixItemName.GetOrAdd(matrix.Id,
                        matrixId => matrix.MatrixItemList.Items.ToDictionaryWithCapacity(k => k.MatrixItemName));

                    foreach (var matrixItemIdentifier in kvp.Value)
                    {
                        if (matrixItemByMatrixItemName.TryGetValue(matrixItemIdentifier.MatrixItemName, out var matrixItem))
                        {
                            // Dictionary.Add throws if the same matrix item Id is added twice.
                            matrixItemIdentifiersByMatrixItemId.Add(matrixItem.Id, new MatrixItemIdentifier(matrixItemIdentifier.MatrixName, matrixItemIdentifier.MatrixItemName));
                        }
                    }
                }
            }
            check.MatrixItemIdentifiersByMatrixItemId = matrixItemIdentifiersByMatrixItemId;
        }
    }
}
