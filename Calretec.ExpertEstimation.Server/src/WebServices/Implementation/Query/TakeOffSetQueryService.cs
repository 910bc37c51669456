/*
 * Answers take-off set queries for the current project. Each method calls one take-off set query
 * domain method with the context's project id and copies the result into a new response object.
 * Sequence results are turned into lists with ToList before they are returned.
 */
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class TakeOffSetQueryService : ITakeOffSetQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITakeOffSetQueryDomainService _takeOffSetQueryDomainService;

        public TakeOffSetQueryService(ICurrentContext currentContext, ITakeOffSetQueryDomainService takeOffSetQueryDomainService)
        {
            _currentContext = currentContext;
            _takeOffSetQueryDomainService = takeOffSetQueryDomainService;
        }

        /// <summary>
        /// The request is not read; every take-off set of the current project is returned.
        /// </summary>
        public GetTakeOffSetsResponse GetTakeOffSets(GetTakeOffSetsRequest request)
        {
            return new GetTakeOffSetsResponse()
            {
                TakeOffSets = _takeOffSetQueryDomainService.GetAllForProject(_currentContext.ProjectId).ToList()
            };
        }

        /// <summary>
        /// Only TakeOffSetId is taken from the request; the project still comes from the context.
        /// </summary>
        public GetTakeOffSetResponse GetTakeOffSet(GetTakeOffSetRequest request)
        {
            return new GetTakeOffSetResponse()
            {
                TakeOffSet = _takeOffSetQueryDomainService.GetTakeOffSet(_currentContext.ProjectId, request.TakeOffSetId)
            };
        }

        public GetTakeOffSetsWIthAttributesResponse GetTakeOffSetsWithAttributes(GetTakeOffSetsWIthAttributesRequest request)
        {
            return new GetTakeOffSetsWIthAttributesResponse()
            {
                TakeOffSets = _takeOffSetQueryDomainService.GetTakeOffsWithAttributes(_currentContext.ProjectId).ToList()
            };
        }

        /// <summary>
        /// ItemsToPaste is copied into an array for the domain call, and the conflicts found are
        /// turned into a list.
        /// </summary>
        public GetTakeOffSetConflictsResponse GetTakeOffSetConflicts(GetTakeOffSetConflictsRequest request)
        {
            return new GetTakeOffSetConflictsResponse()
            {
                Conflicts = _takeOffSetQueryDomainService.GetTakeOffSetConflicts(_currentContext.ProjectId, request.ItemsToPaste.ToArray()).ToList()
            };
        }
    }
}
