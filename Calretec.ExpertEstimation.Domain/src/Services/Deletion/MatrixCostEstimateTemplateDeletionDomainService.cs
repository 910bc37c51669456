/*
 * Loads a project's matrices for writing, finds one matrix by id and asks it to delete a set of
 * cost estimate templates. Each template the matrix hands back is turned into a re-insert model by
 * the injected re-insert service. All work happens inside one call with no state kept between
 * calls, apart from the unit of work inherited from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    /// <summary>
    /// Deletes cost estimate templates from one matrix and returns the data needed to re-insert
    /// them.
    /// </summary>
    public class MatrixCostEstimateTemplateDeletionDomainService : DomainServiceThatWritesAggregates, IMatrixCostEstimateTemplateDeletionDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixCostEstimateTemplateReInsertDomainService _matrixCostEstimateTemplateReInsertDomainService;

        public MatrixCostEstimateTemplateDeletionDomainService(
            IUnitOfWork unitOfWork,
            IMatricesRepository matricesRepository,
            IMatrixCostEstimateTemplateReInsertDomainService matrixCostEstimateTemplateReInsertDomainService)
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _matrixCostEstimateTemplateReInsertDomainService = matrixCostEstimateTemplateReInsertDomainService;
        }

        /// <summary>
        /// An unknown matrix id throws; the result holds re-insert models only for the templates
        /// the matrix reports as deleted.
        /// </summary>
        public MatrixCostEstimateTemplateReInsertModel[] DeleteMatrixCostEstimateTemplates(Guid projectId, Guid matrixId, List<Guid> matrixCostEstimateTemplateIds)
        {
            // The inherited UnitOfWork is passed so the matrices aggregate is loaded for writing
            // within that unit of work.
            Matrices matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            if (!matrices.ItemsById.TryGetValue(matrixId, out IMatrix matrix))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // The id list is copied to an array for DeleteTemplates. The final ToArray runs the
            // ToReInsertModel conversion before returning, so it is not deferred until a caller
            // enumerates the result.
            return matrix.DeleteTemplates(projectId, matrixCostEstimateTemplateIds.ToArray())
                         .Select(_matrixCostEstimateTemplateReInsertDomainService.ToReInsertModel)
                         .ToArray();
        }
    }
}
