/*
 * Builds the client message for a change to a subcontractor's item list. The base handler gets the
 * message from CreateMessage, which loads the project's comparisons for reading and finds the
 * matching comparison and subcontractor. It then turns each of that subcontractor's items into a
 * DTO through the DTO service.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ChangesItems
{
    public sealed class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorItemsChanged, SubcontractorItemsChangedMessage>
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        private readonly ISubcontractorComparisonDtoDomainService _subcontractorComparisonDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ISubcontractorComparisonRepository subcontractorComparisonRepository, ISubcontractorComparisonDtoDomainService subcontractorComparisonDtoDomainService) : base(unitOfWork)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _subcontractorComparisonDtoDomainService = subcontractorComparisonDtoDomainService;
        }

        protected override SubcontractorItemsChangedMessage CreateMessage(SubcontractorItemsChanged fact)
        {
            // FirstOrDefault yields null when no comparison has the fact's id, and no exception is
            // thrown for that case.
            var subcontractorComparison = _subcontractorComparisonRepository.GetForRead(fact.ProjectId).Comparisons.FirstOrDefault(c => c.Id == fact.SubcontractorComparisonId);

            // SingleOrDefault throws if two subcontractors share the id and yields null if none
            // match. If either lookup misses, the null-conditional chain leaves the DTO array null
            // rather than empty. For each item the DTO service gets only ids, not the item object.
            var subcontractorItemDtos = subcontractorComparison?.Subcontractors.SingleOrDefault(s => s.Id == fact.SubcontractorId)?.Items
                .Select(i => _subcontractorComparisonDtoDomainService.ToDto(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, i.Id))
                .ToArray();

            // Because of the lookups above, the item array in the message may be null.
            return new SubcontractorItemsChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, subcontractorItemDtos);
        }
    }
}
