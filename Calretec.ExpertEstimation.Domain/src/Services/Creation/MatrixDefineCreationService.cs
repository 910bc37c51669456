/*
 * Rebuilds matrix defines from re-insert models through the re-insert domain service and raises a
 * single MatrixDefinesAdded fact that lists all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class MatrixDefineCreationService : DomainService, IMatrixDefineCreationService
    {
        private readonly IMatrixDefineReInsertDomainService _matrixDefineReInsertDomainService;

        public MatrixDefineCreationService(IMatrixDefineReInsertDomainService matrixDefineReInsertDomainService)
        {
            _matrixDefineReInsertDomainService = matrixDefineReInsertDomainService;
        }

        public void ReInsert(Guid projectId, Matrix matrix, IEnumerable<MatrixDefineReInsertModel> reInsertModels)
        {
            // ToArray runs every conversion, in model order, before the fact is raised, so the
            // fact carries all the defines at once.
            var addedMatrixDefines = reInsertModels.Select(reInsertModel => _matrixDefineReInsertDomainService.FromReInsertModel(projectId, matrix, reInsertModel)).ToArray();
            
            // An empty model sequence still raises the fact, with an empty array of defines.
            DomainFacts.Raise(new MatrixDefinesAdded(projectId, matrix.Id, addedMatrixDefines));
        }
    }
}
