/*
 * Produces the client message when a subcontractor is added. CreateMessage asks the DTO service
 * for a subcontractor DTO built from the project id, the comparison id and the new subcontractor's
 * id. It then wraps that DTO together with the project and comparison ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.GetsAdded
{
    public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorAdded, SubcontractorAddedMessage>
    {
        private readonly ISubcontractorComparisonDtoDomainService _subcontractorComparisonDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ISubcontractorComparisonDtoDomainService subcontractorComparisonDtoDomainService) : base(unitOfWork)
        {
            _subcontractorComparisonDtoDomainService = subcontractorComparisonDtoDomainService;
        }

        protected override SubcontractorAddedMessage CreateMessage(SubcontractorAdded fact)
        {
            // Only the id is taken from fact.Subcontractor; the service builds the DTO from the
            // three ids, not from the fact's object.
            var subcontractorDto = _subcontractorComparisonDtoDomainService.ToDto(fact.ProjectId, fact.SubcontractorComparisonId, fact.Subcontractor.Id);

            return new SubcontractorAddedMessage(fact.ProjectId, fact.SubcontractorComparisonId, subcontractorDto);
        }
    }
}
