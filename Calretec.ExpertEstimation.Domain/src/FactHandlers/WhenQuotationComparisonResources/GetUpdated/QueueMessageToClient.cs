/*
 * Gathers quotation resource changes reported by five kinds of fact into two dictionaries and a
 * list. It queues one QuotationComparisonResourcesUpdatedMessage on the unit of work for them.
 * Every handler calls QueueMessage first and only then records its resources. So the message is
 * queued before the first fact's changes are recorded, and it is handed this instance's
 * collections, which later facts keep filling. The project and comparison ids in the message come
 * from whichever fact arrives first; later facts only add entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationResources;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonResources.GetUpdated
{
    /// <summary>
    /// Queues up a single quotation comparison resources updated message to the client.
    /// Accumulates changes until commit.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase,
        IHandle<QuotationResourcesCreated>,
        IHandle<QuotationResourcesDeleted>,
        IHandle<QuotationResourceQuotedQuantityChanged>,
        IHandle<QuotationResourceLinkedIdChanged>,
        IHandle<QuotationResourceLineNumberChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Set once the message is queued and never reset for the life of the instance, so no
        /// second message is queued however many facts follow.
        /// </summary>
        private bool _messageQueued;

        /// <summary>
        /// Keyed by resource id, so a resource created again replaces its earlier DTO instead of
        /// adding a second entry.
        /// </summary>
        readonly Dictionary<Guid, QuotationComparisonResourceDto> _addedQuotationResources
            = new Dictionary<Guid, QuotationComparisonResourceDto>();
        readonly Dictionary<Guid, QuotationComparisonResourceDto> _updatedQuotationResources
            = new Dictionary<Guid, QuotationComparisonResourceDto>();
        /// <summary>
        /// A list, not a set: deleting the same id in two facts records it twice.
        /// </summary>
        readonly List<Guid> _removedQuotationComparisonResourceIds = new List<Guid>();

        void QueueMessage(Guid projectId, Guid quotationComparisonId)
        {
            if (_messageQueued)
            {
                return;
            }

            UnitOfWork.QueueMessage(new QuotationComparisonResourcesUpdatedMessage(
                projectId,
                quotationComparisonId,
                _updatedQuotationResources,
                _addedQuotationResources,
                _removedQuotationComparisonResourceIds
                ));
            _messageQueued = true;
        }

        public void Handle(QuotationResourcesCreated fact)
        {
            QueueMessage(fact.ProjectId, fact.QuotationComparisonId);

            foreach (var resource in fact.QuotationResources)
            {
                _addedQuotationResources[resource.Id] = resource.ToDto();
            }
        }

        public void Handle(QuotationResourcesDeleted fact)
        {
            QueueMessage(fact.ProjectId, fact.QuotationComparisonId);

            _removedQuotationComparisonResourceIds
                .AddRange(fact.QuotationResources.Select(resource => resource.Id));
        }

        public void Handle(QuotationResourceQuotedQuantityChanged fact)
        {
            QueueMessage(fact.ProjectId, fact.QuotationComparisonId);

            // Quoted quantity, linked id and line number changes all write to this dictionary, so
            // a resource changed by two of them keeps only the DTO built from the later fact.
            _updatedQuotationResources[fact.QuotationResource.Id] = fact.QuotationResource.ToDto();
        }

        public void Handle(QuotationResourceLinkedIdChanged fact)
        {
            QueueMessage(fact.ProjectId, fact.QuotationComparisonId);

            _updatedQuotationResources[fact.QuotationResource.Id] = fact.QuotationResource.ToDto();
        }

        public void Handle(QuotationResourceLineNumberChanged fact)
        {
            QueueMessage(fact.ProjectId, fact.QuotationComparisonId);

            _updatedQuotationResources[fact.QuotationResource.Id] = fact.QuotationResource.ToDto();
        }
    }
}
