using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseRateNameCellLinks
{
    /// <summary>
    /// Queues one message for named-cell link changes. The dictionary is created when the first
    /// fact arrives and later facts add their resources to it.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase, IHandle<ResourceBaseRateLinkedToNamedCellChanged>, IHandleFacts
    {
        private bool _messageQueued;
        private Dictionary<Guid, ExcelCellIdentifier> _resourceExcelCellIdentifiers;
        
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(ResourceBaseRateLinkedToNamedCellChanged fact)
        {
            if(!_messageQueued)
            {
                // The first fact creates the dictionary and queues the message. Later facts in the same
                // handler instance add their resources to the same dictionary.
                _resourceExcelCellIdentifiers = new Dictionary<Guid, ExcelCellIdentifier> {{fact.Resource.Id,fact.Resource.BaseRateExcelCellIdentifier}};
                UnitOfWork.QueueMessage(new ResourceBaseRateLinkedToNamedCellChangedMessage(fact.ProjectId, _resourceExcelCellIdentifiers));
                _messageQueued = true;
            }
            else
            {
                _resourceExcelCellIdentifiers[fact.Resource.Id] = fact.Resource.BaseRateExcelCellIdentifier;
            }
        }
    }
}
