/*
 * Turns re-insert models into matrix attributes for one project and matrix, and announces them as
 * a single MatrixAttributesAdded fact. The re-insert domain service converts each model and
 * receives the project id and matrix with it. ToArray runs every conversion before the fact is
 * raised, so the fact carries a fixed array.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.ReInsert;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class MatrixAttributeCreationService : DomainServiceThatWritesAggregates, IMatrixAttributeCreationService
    {
        private readonly IMatricesRepository _repository;
        private readonly IMatrixAttributeReInsertDomainService _matrixAttributeReInsertDomainService;

        public MatrixAttributeCreationService(
            IUnitOfWork unitOfWork,
            IMatricesRepository repository,
            IMatrixAttributeReInsertDomainService matrixAttributeReInsertDomainService)
            : base(unitOfWork)
        {
            _repository = repository;
            _matrixAttributeReInsertDomainService = matrixAttributeReInsertDomainService;
        }

        public void ReInsert(
            Guid projectId,
            Matrix matrix,
            IEnumerable<MatrixAttributeReInsertModel> reInsertModels)
        {
            MatrixAttribute[] attributes = reInsertModels.Select(
                reInsertModel => _matrixAttributeReInsertDomainService.FromReInsertModel(projectId, matrix, reInsertModel))
                    .ToArray();

            // Nothing is saved here; the new attributes reach the rest of the system only through
            // this fact. An empty input still raises a fact, with an empty array.
            DomainFacts.Raise(new MatrixAttributesAdded(projectId, matrix.Id, attributes));
        }
    }
}
