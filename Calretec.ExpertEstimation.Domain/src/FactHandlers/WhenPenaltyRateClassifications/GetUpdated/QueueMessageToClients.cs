/*
 * When penalty rate classifications of a calculation template are updated, converts each updated
 * classification to a DTO and queues one message carrying the project id, the template id and
 * those DTOs.
 */
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenPenaltyRateClassifications.GetUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<PenaltyRateClassificationsUpdated>,
        IHandleFacts
    {
        private readonly IResourceCalculationTemplateDtoDomainService _dtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceCalculationTemplateDtoDomainService dtoDomainService) : base(unitOfWork)
        {
            _dtoDomainService = dtoDomainService;
        }

        public void Handle(PenaltyRateClassificationsUpdated fact)
        {
            // ToArray runs the conversion here, so each classification is mapped exactly once, in
            // the fact's order, before the message is built.
            var updatedClassifications = fact.Classifications.Select(a => _dtoDomainService.ToClassificationDto(a)).ToArray();
            UnitOfWork.QueueMessage(new PenaltyRateClassificationsUpdatedMessage(fact.ProjectId, fact.TemplateId, updatedClassifications));
        }
    }
}
