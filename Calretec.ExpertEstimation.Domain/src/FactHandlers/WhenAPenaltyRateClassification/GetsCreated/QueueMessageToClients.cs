/*
 * Tells clients about penalty rate classifications added to a resource calculation template. Each
 * added classification is mapped to a DTO by the template DTO service. One message per fact
 * carries the project id, template id and the DTO array.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAPenaltyRateClassification.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<PenaltyRateClassificationsAdded>
    {
        private readonly IResourceCalculationTemplateDtoDomainService _dtoDomainService;

        /// <summary>
        /// Queue a message to tell the clients about the new rateClassifications that
        /// were added.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceCalculationTemplateDtoDomainService dtoDomainService)
            : base(unitOfWork)
        {
            _dtoDomainService = dtoDomainService;
        }

        public void Handle(PenaltyRateClassificationsAdded fact)
        {
            // ToArray runs the mapping now, so the message holds built DTOs in the fact's order.
            // An empty list gives an empty array and still queues a message.
            var addedClassifications =
                fact.NewPenaltyRateClassifications
                    .Select(a => _dtoDomainService.ToClassificationDto(a)).ToArray();

            UnitOfWork.QueueMessage(new PenaltyRateClassificationsAddedMessage(fact.ProjectId, fact.TemplateId, addedClassifications));
        }
    }
}
