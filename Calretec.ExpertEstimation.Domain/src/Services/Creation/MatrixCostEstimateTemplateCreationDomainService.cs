/*
 * Creates cost estimate templates on one matrix of a project, loading the matrices aggregate for
 * write with the service's unit of work. Create adds a single template, and when no name is given
 * it picks a default name unique among the templates of every matrix in the project. ReInsert
 * passes the re-insert models to the re-insert service and maps each returned template to a DTO.
 * Both throw MatrixNotFoundException when the matrix id is not in ItemsById, before changing
 * anything.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ReInsert;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class MatrixCostEstimateTemplateCreationDomainService : DomainServiceThatWritesAggregates, IMatrixCostEstimateTemplateCreationDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixCostEstimateTemplateReInsertDomainService _matrixCostEstimateTemplateReInsertDomainService;
        private readonly IMatrixCostEstimateTemplateDtoDomainService _matrixCostEstimateTemplateDtoDomainService;

        public MatrixCostEstimateTemplateCreationDomainService(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository, IMatrixCostEstimateTemplateReInsertDomainService matrixCostEstimateTemplateReInsertDomainService, IMatrixCostEstimateTemplateDtoDomainService matrixCostEstimateTemplateDtoDomainService)
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _matrixCostEstimateTemplateReInsertDomainService = matrixCostEstimateTemplateReInsertDomainService;
            _matrixCostEstimateTemplateDtoDomainService = matrixCostEstimateTemplateDtoDomainService;
        }

        /// <summary>
        /// Returns the template entity from AddTemplate, not a DTO as ReInsert does;
        /// defaultEstimateMode goes to the matrix unchanged.
        /// </summary>
        public MatrixCostEstimateTemplate Create(Guid projectId, Guid matrixId, CostEstimateCalculationMode defaultEstimateMode, string templateName = null)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
                throw new MatrixNotFoundException(projectId, matrixId);

            // Names are collected from every matrix's template list, so the default name is unique
            // across the project, not just within this matrix.
            var existing = matrices.ItemsById.Values.SelectMany(m => m.MatrixCostEstimateTemplateList.Items.Select(t => t.Name)).ToArray();

            // Only a null name is replaced, so an empty or duplicate name passed by the caller is
            // used as it stands. With no name given, the default text goes through ToUniqueString
            // against the collected names.
            templateName = templateName ?? "Cost Estimate Template".ToUniqueString(existing);

            return matrix.AddTemplate(projectId, templateName, defaultEstimateMode);
        }

        /// <summary>
        /// Returns one DTO per template produced by FromReInsertModels, in that order. ToArray
        /// makes the mapping run before the method returns.
        /// </summary>
        public MatrixCostEstimateTemplateDto[] ReInsert(Guid projectId, Guid matrixId, IEnumerable<MatrixCostEstimateTemplateReInsertModel> reInsertModels)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
                throw new MatrixNotFoundException(projectId, matrixId);

            return _matrixCostEstimateTemplateReInsertDomainService
                .FromReInsertModels(projectId, matrix, reInsertModels)
                .Select(t => _matrixCostEstimateTemplateDtoDomainService.ToDto(t))
                .ToArray();
        }
    }
}
