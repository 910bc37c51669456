/*
 * Fetches the project's matrices through the repository for writing, within the unit of work held
 * by the base class. It then has the aggregate delete the requested ids and passes each returned
 * matrix to the reinsert service, which builds the models sent back in the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    /// <summary>
    /// Deletes matrices from a project's aggregate and returns their reinsert models for undo.
    /// </summary>
    public class MatrixDeletionDomainService : DomainServiceThatWritesAggregates, IMatrixDeletionDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixReInsertDomainService _matrixReInsertDomainService;

        public MatrixDeletionDomainService(IUnitOfWork unitOfWork,
            IMatricesRepository matricesRepository,
            IMatrixReInsertDomainService matrixReInsertDomainService)
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _matrixReInsertDomainService = matrixReInsertDomainService;
        }

        public RemoveMatricesResponse DeleteMatrices(Guid projectId, List<Guid> matrixIds)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            // The id list is copied to an array, and the project id is passed again to the
            // aggregate already loaded for that project.
            var deletedMatrices = matrices.DeleteMatrix(projectId, matrixIds.ToArray());

            // Select keeps the order DeleteMatrix returns, and ToList builds the reinsert models
            // now rather than when the response is read.
            return new RemoveMatricesResponse
            {
                ReInsertModels = deletedMatrices.Select(_matrixReInsertDomainService.ToReInsertModel).ToList()
            };
        }
    }
}
