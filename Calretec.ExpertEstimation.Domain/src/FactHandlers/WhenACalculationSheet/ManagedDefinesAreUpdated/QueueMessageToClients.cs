/*
 * On ResourceCalculationSheetManagedDefinesChanged, turns the fact's managed defines into a list
 * DTO with the injected domain service. It then queues a resource template calculation sheet
 * message carrying the project, the template and that DTO.
 */
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACalculationSheet.ManagedDefinesAreUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceCalculationSheetManagedDefinesChanged>
    {
        #region Member Variables

        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        #endregion

        #region Constructors

        public QueueMessageToClients(IUnitOfWork unitOfWork, IManagedDefinesDtoDomainService managedDefinesDtoDomainService) : base(unitOfWork)
        {
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }

        #endregion

        #region Message Handling

        /// <summary>
        /// The DTO is built for the fact's project before queuing, so the message holds the
        /// converted list rather than the fact's own defines. It is queued via QueueMessage, not
        /// sent via SendMessage.
        /// </summary>
        public void Handle(ResourceCalculationSheetManagedDefinesChanged fact)
        {
            var managedDefinesListDto = _managedDefinesDtoDomainService.CreateDefinesListDto(fact.ProjectId, fact.ManagedDefines);
            UnitOfWork.QueueMessage(new ResourceTemplateCalculationSheetManagedDefinesUpdatedMessage(fact.ProjectId, fact.TemplateId, managedDefinesListDto));
        }

        #endregion
    }
}
