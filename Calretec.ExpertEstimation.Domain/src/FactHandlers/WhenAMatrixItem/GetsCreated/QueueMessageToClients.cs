/*
 * Collects DTOs for newly added matrix items into a single queued MatrixItemsAddedMessage, grouped
 * by matrix id, across all MatrixItemsAdded facts that this instance handles. For each fact it
 * refreshes that matrix's templates and attributes, converts the new items to DTOs and appends
 * them to the matrix's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.GetsCreated
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixItemsAdded>
    {
        private readonly IMatrixCostEstimateTemplatesQueryDomainService _matrixCostEstimateTemplatesQueryDomainService;
        private readonly IMatrixAttributeQueryDomainService _matrixAttributeQueryDomainService;
        private readonly IMatrixItemDtoDomainService _matrixItemDtoDomainService;
        private readonly Dictionary<Guid, MatrixAttribute[]> _attributes = new Dictionary<Guid, MatrixAttribute[]>();
        private readonly Dictionary<Guid, Dictionary<Guid, MatrixCostEstimateTemplateDto>> _templatesById = new Dictionary<Guid, Dictionary<Guid, MatrixCostEstimateTemplateDto>>();
        /// <summary>
        /// Lists of item DTOs per matrix id, kept across facts and handed to the message.
        /// </summary>
        private readonly Dictionary<Guid, List<MatrixItemDto>> _dtos = new Dictionary<Guid, List<MatrixItemDto>>();
        private MatrixItemsAddedMessage _message;
        private bool _messageQueued;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            IMatrixCostEstimateTemplatesQueryDomainService matrixCostEstimateTemplatesQueryDomainService,
            IMatrixAttributeQueryDomainService matrixAttributeQueryDomainService,
            IMatrixItemDtoDomainService matrixItemDtoDomainService
        ) : base(unitOfWork)
        {
            _matrixCostEstimateTemplatesQueryDomainService = matrixCostEstimateTemplatesQueryDomainService;
            _matrixAttributeQueryDomainService = matrixAttributeQueryDomainService;
            _matrixItemDtoDomainService = matrixItemDtoDomainService;
        }

        public void Handle(MatrixItemsAdded fact)
        {
            // Only the first fact creates and queues the message, so one message is queued however
            // many facts arrive.
            if (!_messageQueued)
            {
                _message = new MatrixItemsAddedMessage(fact.ProjectId);
                UnitOfWork.QueueMessage(_message);
                _messageQueued = true;
            }

            if (!_dtos.ContainsKey(fact.MatrixId))
            {
                _dtos[fact.MatrixId] = new List<MatrixItemDto>();
            }

            // Templates and attributes are queried again for every fact and overwrite the earlier
            // entry for that matrix.
            _templatesById[fact.MatrixId] = _matrixCostEstimateTemplatesQueryDomainService.GetAll(fact.ProjectId, fact.MatrixId).ToDictionary(i => i.Id);
            _attributes[fact.MatrixId] = _matrixAttributeQueryDomainService.GetAttributes(fact.ProjectId, fact.MatrixId);
            _dtos[fact.MatrixId].AddRange(fact.NewMatrixItems.Select(mi =>
            {
                // Quantity comes from the item's template when the matrix has that template, and
                // is 1.0 otherwise. For example, an item pointing at template T with Quantity 3
                // gets 3, while an item whose template id is not among the matrix's templates gets
                // 1.0.
                var quantity = _templatesById[fact.MatrixId].ContainsKey(mi.MatrixCostEstimateTemplateId) ? _templatesById[fact.MatrixId][mi.MatrixCostEstimateTemplateId].Quantity : 1.0M;
                return _matrixItemDtoDomainService.ToDto(mi, null, _attributes[fact.MatrixId], quantity, null, null, new MatrixItemUseInProjectDto());
            }));
            if (_messageQueued)
            {
                // The dictionary is assigned again after every fact, so the message's items cover
                // all facts handled so far.
                _message.ItemsByMatrixId = _dtos;
            }
        }
    }
}
