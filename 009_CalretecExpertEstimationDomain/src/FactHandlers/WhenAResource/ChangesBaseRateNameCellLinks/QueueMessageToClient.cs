using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseRateNameCellLinks
{
    /// <summary>
    /// Queues one message for named-cell link changes. The dictionary is filled only when the first
    /// fact arrives.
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
                // Only the first fact's resource goes into the dictionary. Later facts in the same
                // handler instance add nothing.
                _resourceExcelCellIdentifiers = new Dictionary<Guid, ExcelCellIdentifier> {{fact.Resource.Id,fact.Resource.BaseRateExcelCellIdentifier}};
                UnitOfWork.QueueMessage(new ResourceBaseRateLinkedToNamedCellChangedMessage(fact.ProjectId, _resourceExcelCellIdentifiers));
                _messageQueued = true;
            }
        }
    }
}
