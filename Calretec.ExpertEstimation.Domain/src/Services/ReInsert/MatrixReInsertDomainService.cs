/*
 * Coordinates export and import of whole matrices for a project. Export builds one model per
 * matrix and hands each child collection (defines, attributes, cost estimate templates and items)
 * to its own re-insert service. Import loads the project's matrices aggregate for writing through
 * the unit of work and reinserts each model as a matrix under its original id. It then restores
 * the children in a fixed order: defines, attributes, templates, and items last. The response
 * lists the id of each reinserted matrix in the same order as the models.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Matrices;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class MatrixReInsertDomainService : DomainServiceThatWritesAggregates, IMatrixReInsertDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixDefineReInsertDomainService _matrixDefineReInsertDomainService;
        private readonly IMatrixAttributeReInsertDomainService _matrixAttributeReInsertDomainService;
        private readonly IMatrixCostEstimateTemplateReInsertDomainService _matrixCostEstimateTemplateReInsertDomainService;
        private readonly IMatrixItemReInsertDomainService _matrixItemReInsertDomainService;

        public MatrixReInsertDomainService(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository,
        IMatrixDefineReInsertDomainService matrixDefineReInsertDomainService,
        IMatrixAttributeReInsertDomainService matrixAttributeReInsertDomainService,
        IMatrixCostEstimateTemplateReInsertDomainService matrixCostEstimateTemplateReInsertDomainService,
        IMatrixItemReInsertDomainService matrixItemReInsertDomainService) :
            base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _matrixDefineReInsertDomainService = matrixDefineReInsertDomainService;
            _matrixAttributeReInsertDomainService = matrixAttributeReInsertDomainService;
            _matrixCostEstimateTemplateReInsertDomainService = matrixCostEstimateTemplateReInsertDomainService;
            _matrixItemReInsertDomainService = matrixItemReInsertDomainService;
        }

        /// <summary>
        /// Each child collection is turned into an array with ToArray, so the model holds fixed
        /// arrays rather than lazy queries over the live matrix.
        /// </summary>
        public MatrixReInsertModel ToReInsertModel(IMatrix matrix)
        {
            return new MatrixReInsertModel
            {
              Id  = matrix.Id,
              Name  = matrix.Name,
              Description  = matrix.Description,
              Unit = matrix.Unit,
              DefaultQuantity = matrix.DefaultQuantity,

              Defines = matrix.MatrixDefineList.Items.Select(md => _matrixDefineReInsertDomainService.ToReInsertModel(md)).ToArray(),
              Attributes = matrix.MatrixAttributeList.Items.Select(ma => _matrixAttributeReInsertDomainService.ToReInsertModel(ma)).ToArray(),
              CostEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items.Select(t => _matrixCostEstimateTemplateReInsertDomainService.ToReInsertModel(t)).ToArray(),
              Items = matrix.MatrixItemList.Items.Select(mi => _matrixItemReInsertDomainService.ToReInsertModel(mi)).ToArray(),
            };
        }

        public ReInsertMatricesResponse FromReInsertModel(Guid projectId, List<MatrixReInsertModel> models)
        {
            // One aggregate is fetched for the whole batch and shared by every model, so all
            // matrices are inserted into the same instance.
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            return new ReInsertMatricesResponse
            {
                ReinsertedMatrixIds = models.Select(model => FromReInsertModel(projectId, matrices, model)).ToList()
            };            
        }

        private Guid FromReInsertModel(Guid projectId, Matrices matrices, MatrixReInsertModel model)
        {
            // The aggregate's Id is passed in the project-id position for the matrix and for its
            // defines, attributes and templates, while items below receive projectId directly.
            var matrix = matrices.ReInsertMatrix(matrices.Id, model.Name, model.Description, model.Unit, model.DefaultQuantity, model.Id);

            model.Defines.ForEach(reInsertModel => {
             _matrixDefineReInsertDomainService.FromReInsertModel(matrices.Id, matrix, reInsertModel);
            });

            model.Attributes.ForEach(reInsertModel =>
            {
                _matrixAttributeReInsertDomainService.FromReInsertModel(matrices.Id, matrix, reInsertModel); });

            // The returned array is discarded; the callee's own ToArray is what performs the
            // inserts.
            _matrixCostEstimateTemplateReInsertDomainService.FromReInsertModels(matrices.Id, matrix, model.CostEstimateTemplates);

            // Items go last because each one links a template id and sets values by attribute id,
            // and the steps above have just restored both.
            model.Items.ForEach(reInsertModel =>
            {
                _matrixItemReInsertDomainService.FromReInsertModel(projectId, matrix, reInsertModel);
            });

            // The id read from the inserted matrix is what the response reports for this model.
            return matrix.Id;
        }
    }
}
