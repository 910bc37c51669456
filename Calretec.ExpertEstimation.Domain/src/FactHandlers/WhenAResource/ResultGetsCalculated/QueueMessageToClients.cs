/*
 * Turns recalculated resource results into one client message for the calculating project. Handle
 * walks the changed results and copies each one's fields into a ResourceResultDto. It also asks
 * the line-summary service for that result's cost estimate line summaries, passing the resource
 * stored under the same id in ResourcesForTheResultsThatChangedById.
 * QueueMessageToClientsForLinkedProjects handles the same fact for projects that link here.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ResultGetsCalculated
{
    /// <summary>
    /// Queues one message listing the changed resource results for this project's clients.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceResultsCalculated>, IHandleFacts
    {
        /// <summary>
        /// This service builds line summary DTOs from a resource and its result. It is called once
        /// per changed result.
        /// </summary>
        private readonly IGroupResourceLineSummaryDtoDomainService _groupResourceLineSummaryDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IGroupResourceLineSummaryDtoDomainService groupResourceLineSummaryDtoDomainService) : base(unitOfWork)
        {
            _groupResourceLineSummaryDtoDomainService = groupResourceLineSummaryDtoDomainService;
        }

        /// <summary>
        /// Each call queues exactly one message; with no changed results the array is empty. The
        /// array is built before QueueMessage runs, so a result with no matching resource entry
        /// fails the lookup and nothing is queued.
        /// </summary>
        public void Handle(ResourceResultsCalculated fact)
        {
            // The Select is materialised with ToArray here, so the DTOs are built now, while the
            // fact's data is current.
            UnitOfWork.QueueMessage(new ResourceResultsCalculatedMessage(
                fact.ProjectId,
                fact.ResultsThatChangedById.Values.Select(r => new ResourceResultDto
                {
                    Id = r.Id,
                    Name = r.Name,
                    CalculatedRate = r.CalculatedRate,
                    ResourceUsage = r.ResourceUsage,
                    RateLastChanged = r.RateLastChanged,
                    ResourceCalculationResult = r.ResourceCalculationResult(),
                    CostEstimateLineSummaries = _groupResourceLineSummaryDtoDomainService.ToDtos(fact.ResourcesForTheResultsThatChangedById[r.Id], r)
                })
                .ToArray()));
        }
    }
}
