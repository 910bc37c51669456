/*
 * Answers queries about a matrix's attributes for one project, either as the raw attribute list or
 * as function metadata DTOs built by the conversion service. Each method first looks the matrix up
 * by id in the project's matrices aggregate and throws MatrixNotFoundException when it is absent.
 * Callers therefore get either a result or that exception, never an empty set for an unknown
 * matrix.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Exceptions.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Query {
    /// <summary>
    /// A domain service for <see cref="IMatrixAttribute"/> queries.
    /// </summary>
    public class MatrixAttributeQueryDomainService : DomainService, IMatrixAttributeQueryDomainService {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IToFunctionMetadataDtoDomainService _toFunctionMetadataDtoDomainService;

        /// <summary>
        /// Creates the <see cref="MatrixAttributeQueryDomainService"/> service.
        /// </summary>
        /// <param name="matricesRepository">
        /// <inheritdoc cref="_matricesRepository"/>
        /// </param>
        /// <param name="toFunctionMetadataDtoDomainService">
        /// <inheritdoc cref="_toFunctionMetadataDtoDomainService"/>
        /// </param>
        public MatrixAttributeQueryDomainService(
            IMatricesRepository matricesRepository,
            IToFunctionMetadataDtoDomainService toFunctionMetadataDtoDomainService) {
            _matricesRepository = matricesRepository;
            _toFunctionMetadataDtoDomainService = toFunctionMetadataDtoDomainService;
        }
        /// <inheritdoc/> 
        public MatrixAttribute[] GetAttributes(Guid projectId, Guid matrixId) {
            if(!_matricesRepository.GetForRead(projectId, false).ItemsById.TryGetValue(matrixId, out var matrix)) {
                throw new MatrixNotFoundException(projectId, matrixId);
            }
            return matrix.MatrixAttributeList.Items.ToArray();
        }
        
        public DefineTokenMetadataDto[] GetMatrixItemAttributeFunctionMetadata(Guid projectId, Guid matrixId, decimal
            horizontal, decimal vertical) {
            if(!_matricesRepository.GetForRead(projectId, false).ItemsById.TryGetValue(matrixId, out var matrix)) {
                throw new MatrixNotFoundException(projectId, matrixId);
            }
            
            // Pairs every attribute with every matrix item whose location, cast to decimal, equals
            // the requested coordinates exactly. With no item at that point the result is empty,
            // and with several, each attribute appears once per item. The value is the item's
            // entry for the attribute id, or 0 when the item has none. For three attributes and
            // one matching item holding values for two of them, three DTOs come back, one of them
            // with 0.
            var attributes =
                from a in matrix.MatrixAttributeList.Items
                from i in matrix.MatrixItemList.Items
                where (decimal)i.Location.Horizontal == horizontal && (decimal)i.Location.Vertical == vertical
                select new { a, i } into ma 
                let values = ma.i.GetAttributes()
                select new { ma.a, Value = values.ContainsKey(ma.a.Id) ? values[ma.a.Id] : 0 }; 

            return attributes.Select(ma => _toFunctionMetadataDtoDomainService.ToDto(ma.a, ma.Value)).ToArray();
        }
        
        public DefineTokenMetadataDto[] GetMatrixAttributeFunctionMetadataForTemplate(Guid projectId, Guid matrixId) {
            if(!_matricesRepository.GetForRead(projectId, false).ItemsById.TryGetValue(matrixId, out var matrix)) {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // Template metadata uses a fixed value of 1.0 for every attribute, since no matrix
            // item is chosen.
            return matrix.MatrixAttributeList.Items.Select(ma => {
                decimal value = 1.0M;
                return _toFunctionMetadataDtoDomainService.ToDto(ma, value);
            }).ToArray();
        }
    }
}
