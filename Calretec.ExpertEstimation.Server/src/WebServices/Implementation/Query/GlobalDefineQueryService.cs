/*
 * Answers global define queries for the caller's current project. Each method reads
 * ICurrentContext.ProjectId, passes it to IGlobalDefinesQueryDomainService and wraps the result in
 * its response. Only the referencing schedule item query also takes request data, the submitted
 * GlobalDefineList.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.GlobalDefines.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    /// <summary>
    /// Service implementation of the global define service.
    /// </summary>
    public class GlobalDefineQueryService : IGlobalDefineQueryService
    {
        /// <summary>
        /// Supplies the project id for every query in this service.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IGlobalDefinesQueryDomainService _globalDefinesQueryDomainService;

        public GlobalDefineQueryService(ICurrentContext currentContext, IGlobalDefinesQueryDomainService globalDefinesQueryDomainService)
        {
            _currentContext = currentContext;
            _globalDefinesQueryDomainService = globalDefinesQueryDomainService;
        }

        /// <summary>
        /// Gets all global defines.
        /// </summary>
        public GetGlobalDefinesResponse GetGlobalDefines(GetGlobalDefinesRequest request)
        {
            GlobalDefineListDto globalDefineList = _globalDefinesQueryDomainService.GetGlobalDefines(_currentContext.ProjectId);
            return new GetGlobalDefinesResponse { GlobalDefineList = globalDefineList };
        }

        /// <summary>
        /// Gets the schedule item object of schedule item, that uses the passed define value.
        /// </summary>
        public GetReferencingScheduleItemsResponse GetReferencingScheduleItemsWithChangedQuantities(GetReferencingScheduleItemsRequest request)
        {
            // The domain service is given the submitted define list alongside the current project.
            // ToList forces any deferred sequence to run here, before the response is built, so
            // the response holds a materialized list.
            var items = _globalDefinesQueryDomainService.GetReferencingScheduleItemsWithChangedQuantity(_currentContext.ProjectId, request.GlobalDefineList).ToList();
            return new GetReferencingScheduleItemsResponse { Items = items };
        }

        public GetCurrentVersionResponse GetCurrentVersion(GetCurrentVersionRequest request)
        {
            // Returns the current version value that the domain service reports for the current
            // project's global defines.
            return new GetCurrentVersionResponse { CurrentVersion = _globalDefinesQueryDomainService.GetCurrentVersion(_currentContext.ProjectId) };
        }

        public DefineReferenceStatesResponse DefineReferenceStates(DefineReferenceStatesRequest request)
        {
            // Returns the domain service's reference check of the current project's defines; the
            // request carries no data that is used.
            return new DefineReferenceStatesResponse { GlobalDefineReferenceCheck = _globalDefinesQueryDomainService.DefineReferenceStates(_currentContext.ProjectId) };
        }
    }
}
