/*
 * Tells clients about penalty rate classifications removed from a resource calculation template.
 * Each deleted classification is mapped to a DTO with the same ToClassificationDto conversion, and
 * one removed message per fact carries the project and template ids.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAPenaltyRateClassification.GetsRemoved
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<PenaltyRateClassificationsDeleted>
    {
        private readonly IResourceCalculationTemplateDtoDomainService _dtoDomainService;

        /// <summary>
        /// Queue a message to tell the clients about the removed penaltyRateClassifications.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceCalculationTemplateDtoDomainService dtoDomainService)
            : base(unitOfWork)
        {
            _dtoDomainService = dtoDomainService;
        }

        public void Handle(PenaltyRateClassificationsDeleted fact)
        {
            // The DTOs are built from the fact's deleted classification objects rather than
            // reloaded, and ToArray fixes them before queueing. An empty deletion still queues a
            // message.
            var deletedClassifications =
                fact.DeletedPenaltyRateClassifications
                    .Select(a => _dtoDomainService.ToClassificationDto(a)).ToArray();

            UnitOfWork.QueueMessage(new PenaltyRateClassificationsRemovedMessage(fact.ProjectId, fact.TemplateId, deletedClassifications));
        }
    }
}
