/*
 * Answers take-off define queries for the current project by calling the take-off defines query
 * domain service and packing its results into new response objects. Only
 * GetItemsEligibleForProrata reads the request; it passes on the take-off set id, the update DTO
 * and the reference name.
 */
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Query;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class TakeOffDefineQueryService : ITakeOffDefineQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;

        public TakeOffDefineQueryService(ICurrentContext currentContext, ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService)
        {
            _currentContext = currentContext;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
        }

        /// <summary>
        /// The request is not read, and only the TakeOffDefineList property of the domain result is
        /// copied into the response.
        /// </summary>
        public TakeOffDefineListResponse GetTakeOffDefines(TakeOffDefineListRequest request)
        {
            return new TakeOffDefineListResponse
            {
                TakeOffDefineList = _takeOffDefinesQueryDomainService.GetTakeOffDefines(_currentContext.ProjectId).TakeOffDefineList
            };
        }

        /// <summary>
        /// ToList turns the metadata sequence into a list before it leaves the service.
        /// </summary>
        public TakeOffDefineFunctionMetadataResponse GetTakeOffDefineFunctionMetadata(TakeOffDefineFunctionMetadataRequest request)
        {
            return new TakeOffDefineFunctionMetadataResponse
            {
                TokenMetadataDtos = _takeOffDefinesQueryDomainService.GetTakeOffDefineFunctionMetadata(_currentContext.ProjectId).ToList()
            };
        }
        
        /// <summary>
        /// The eligible items are copied into a list, and the project still comes from the context
        /// rather than from the request.
        /// </summary>
        public TakeOffItemsEligibleForProrataResponse GetItemsEligibleForProrata(TakeOffItemsEligibleForProrataRequest request)
        {
            return new TakeOffItemsEligibleForProrataResponse
            {
                Items = _takeOffDefinesQueryDomainService.GetItemsEligibileForProrata(_currentContext.ProjectId, request.TakeOffSetId, request.UpdateTakeOffDto, request.TakeOffSetReferenceName).ToList()
            };
        }
    }
}
