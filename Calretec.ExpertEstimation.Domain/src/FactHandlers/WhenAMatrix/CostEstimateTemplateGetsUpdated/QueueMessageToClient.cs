/*
 * Gathers updated matrix cost estimate templates as DTOs and queues a single client message for
 * them. The first fact handled by an instance adds its DTO and queues the message. Every later
 * fact only appends its DTO to the same list object the message was given.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.CostEstimateTemplateGetsUpdated
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<MatrixCostEstimateTemplateUpdated>
    {
        private readonly IMatrixCostEstimateTemplateDtoDomainService _dtoService;
        /// <summary>
        /// Set once the first message is queued and never reset, so an instance queues at most one
        /// message.
        /// </summary>
        private          bool                                        _messageQueued;
        /// <summary>
        /// This is the list object assigned to the message's Updated property; later Adds go into
        /// this same instance.
        /// </summary>
        private readonly List<MatrixCostEstimateTemplateDto>         _templates = new List<MatrixCostEstimateTemplateDto>();

        public QueueMessageToClient(IUnitOfWork unitOfWork, IMatrixCostEstimateTemplateDtoDomainService dtoService)
            : base(unitOfWork)
        {
            _dtoService = dtoService;
        }

        public void Handle(MatrixCostEstimateTemplateUpdated fact)
        {
            if (!_messageQueued)
            {
                _templates.Add(_dtoService.ToDto(fact.CostEstimateTemplate));

                // ProjectId and MatrixId come from the first fact only. Later facts add their
                // templates to the list whatever their MatrixId, e.g. templates T1 then T2 give
                // the list [T1, T2] and one queued message.
                UnitOfWork.QueueMessage(new MatrixCostEstimateTemplateChangedMessage(fact.ProjectId)
                                        {
                                            MatrixId = fact.CostEstimateTemplate.MatrixId,
                                            Updated = _templates
                                        });

                _messageQueued = true;
            }
            else
            {
                _templates.Add(_dtoService.ToDto(fact.CostEstimateTemplate));
            }
        }
    }
}
