/*
 * Tells clients which resource calculation templates were deleted and whether the project still
 * has any, using two queued messages.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate.GetsDeleted
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceCalculationTemplatesDeleted>, IHandleFacts
    {
        private readonly IResourceCalculationTemplateDtoDomainService _dtoService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceCalculationTemplateDtoDomainService dtoService) : base(unitOfWork)
        {
            _dtoService = dtoService;
        }


        public void Handle(ResourceCalculationTemplatesDeleted fact)
        {
            // Deleted templates are sent as full DTOs built by the DTO service, not as bare ids.
            UnitOfWork.QueueMessage(new TemplatesRemovedMessage(fact.ProjectId)
            {
                Removed = fact.DeletedResourceCalculationTemplate.Select(t => _dtoService.ToDto(t)).ToList()
            });

            // The count message takes fact.HasTemplates, so deleting the last template sends
            // false.
            UnitOfWork.QueueMessage(new ResourceCalculationTemplateCountChangedMessage(fact.ProjectId, fact.HasTemplates));
        }
    }
}
