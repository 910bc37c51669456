/*
 * Pushes a resource calculation template's new name to the clients of its project.
 */
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate.ChangesName
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceCalculationTemplateNameChanged>, IHandleFacts
    {

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }


        public void Handle(ResourceCalculationTemplateNameChanged fact)
        {
            // Sends the template's id together with its current name, both read from the fact's
            // template, so the entry can be matched and renamed.
            UnitOfWork.QueueMessage(new TemplateNameChangedMessage(fact.ProjectId)
            {
                Id = fact.Template.Id,
                Name = fact.Template.Name
            });
        }
    }
}
