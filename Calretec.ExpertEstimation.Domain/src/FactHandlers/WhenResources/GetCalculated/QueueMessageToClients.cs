/*
 * Turns the resource results that changed in a calculation into result DTOs and queues them, in
 * batches, to clients of the same project as ResourceResultsCalculatedMessage objects. Base
 * resource results are converted directly. Group resource results also need the matching resource
 * from the fact to build their cost estimate line details. No state is kept between facts, so each
 * fact queues its own messages.
 */
using System.Linq;

using JetBrains.Annotations;

using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCalculated
{
    [UsedImplicitly]
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceResultsCalculated>
    {
        private readonly IGroupResourceLineSummaryDtoDomainService _groupResourceLineSummaryDtoDomainService;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            IGroupResourceLineSummaryDtoDomainService groupResourceLineSummaryDtoDomainService
        )
            : base(unitOfWork)
        {
            _groupResourceLineSummaryDtoDomainService = groupResourceLineSummaryDtoDomainService;
        }

        public void Handle(ResourceResultsCalculated fact)
        {
            // When the fact asks for messages to be suppressed, nothing is converted or queued.
            if (fact.SuppressMessages)
            {
                return;
            }

            var dtos = fact.ResultsThatChangedById.Values
                .Select(r => CreateResourceResultDto(fact, r))
                .ToArray();

            // A batch size of 500 is passed, and each batch the extension hands back is wrapped in
            // its own message for the fact's project.
            dtos.PerformActionOnBatches(
                500,
                batch =>
                {
                    var message = new ResourceResultsCalculatedMessage(fact.ProjectId, batch);

                    UnitOfWork.QueueMessage(message);
                });
        }

        private ResourceResultDto CreateResourceResultDto(
                ResourceResultsCalculated fact,
                ExpertEstimation.Interfaces.IResourceCalculationResult resourceCalculationResult
            )
        {
            if (resourceCalculationResult is ExpertEstimation.Interfaces.IBaseResourceCalculationResult)
            {
                return BaseResourceResultDto.ForBaseResource(resourceCalculationResult);
            }

            // Group results need their resource; the dictionary indexer throws
            // KeyNotFoundException if the fact carries no resource under the result's id.
            var cea = fact.ResourcesForTheResultsThatChangedById[resourceCalculationResult.Id];
            var costEstimateLineDetails = _groupResourceLineSummaryDtoDomainService.ToDtos(cea, resourceCalculationResult)
                .ToList();

            return ResourceResultDto.ForGroupResource(resourceCalculationResult, costEstimateLineDetails);
        }
    }
}
