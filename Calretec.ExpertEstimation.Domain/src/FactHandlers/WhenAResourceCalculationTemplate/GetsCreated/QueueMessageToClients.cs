/*
 * Announces newly created resource calculation templates to clients with two queued messages: one
 * listing the templates and one about the template count.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceCalculationTemplatesAdded>, IHandleFacts
    {
        private readonly IResourceCalculationTemplateDtoDomainService _dtoService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceCalculationTemplateDtoDomainService dtoService) : base(unitOfWork)
        {
            _dtoService = dtoService;
        }


        public void Handle(ResourceCalculationTemplatesAdded fact)
        {
            // Each new template is converted through the DTO service, so the message carries DTOs
            // rather than domain objects; the list is materialized before queuing.
            UnitOfWork.QueueMessage(new TemplatesAddedMessage(fact.ProjectId)
            {
                Added = fact.NewResourceCalculationTemplates.Select(t => _dtoService.ToDto(t)).ToList()
            });

            // Always passes true, since templates were just added; the deletion handler passes
            // fact.HasTemplates instead.
            UnitOfWork.QueueMessage(new ResourceCalculationTemplateCountChangedMessage(fact.ProjectId, true));
        }
    }
}
