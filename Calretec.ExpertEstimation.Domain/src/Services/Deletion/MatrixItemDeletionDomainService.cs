/*
 * Deletes chosen items from one matrix of a project and returns models for re-inserting them. The
 * project's matrices are loaded for write through the unit of work given to the base class. The
 * target matrix is then found by id, and the injected re-insert service converts each item the
 * matrix returns from its own deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    /// <summary>
    /// Deletes items from one matrix and returns the data needed to re-insert them.
    /// </summary>
    public class MatrixItemDeletionDomainService : DomainServiceThatWritesAggregates, IMatrixItemDeletionDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixItemReInsertDomainService _matrixItemReInsertDomainService;

        public MatrixItemDeletionDomainService(
            IUnitOfWork unitOfWork,
            IMatricesRepository matricesRepository,
            IMatrixItemReInsertDomainService matrixItemReInsertDomainService)
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _matrixItemReInsertDomainService = matrixItemReInsertDomainService;
        }

        /// <summary>
        /// An unknown matrix id throws; the result holds re-insert models only for the items the
        /// matrix reports as deleted.
        /// </summary>
        public DeleteMatrixItemsResponse DeleteMatrixItems(Guid projectId, Guid matrixId, List<Guid> matrixItemIds)
        {
            // The matrices are loaded for write through the base class's unit of work, so the
            // deletion below acts on this loaded aggregate.
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            // The matrix is looked up before any deletion, so an unknown id throws with no items
            // removed.
            if (!matrices.ItemsById.TryGetValue(matrixId, out IMatrix matrix))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // The models follow the order and count of the items the matrix returns, not those of
            // the requested ids.
            return new DeleteMatrixItemsResponse
            {
                ReInsertModels = matrix.DeleteMatrixItems(projectId, matrixItemIds.ToArray())
                                       .Select(_matrixItemReInsertDomainService.ToReInsertModel)
                                       .ToList()
            };
        }
    }
}
