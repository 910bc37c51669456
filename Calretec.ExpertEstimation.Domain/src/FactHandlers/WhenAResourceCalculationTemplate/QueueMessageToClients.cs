/*
 * Pushes a resource calculation template's changed description to the clients of its project.
 */
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate
    .ChangesDescription
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceCalculationTemplateDescriptionChanged>, IHandleFacts
    {

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }


        public void Handle(ResourceCalculationTemplateDescriptionChanged fact)
        {
            // Sends only the id and description, read from the fact's template; this handler
            // schedules no calculation.
            UnitOfWork.QueueMessage(new TemplateDescriptionChangedMessage(fact.ProjectId)
            {
                Id = fact.Template.Id,
                Description = fact.Template.Description,
            });
        }
    }
}
