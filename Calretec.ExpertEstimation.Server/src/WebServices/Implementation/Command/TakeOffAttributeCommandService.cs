/*
 * Answers its single request by asking the take-off attributes query domain service for the
 * distinct attributes across all projects, passing the user id from the current context. The
 * request object itself is never read. Unlike the services derived from CommandServiceBase, it
 * does not wrap the call in ExecuteWork.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Its one operation only reads: the distinct take-off attributes of every project, for the
    /// current context's user.
    /// </summary>
    public class TakeOffAttributeCommandService : ITakeOffAttributeCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITakeOffAttributesQueryDomainService _takeOffAttributesQueryDomainService;

        public TakeOffAttributeCommandService(ICurrentContext currentContext, ITakeOffAttributesQueryDomainService takeOffAttributesQueryDomainService)
        {
            _currentContext = currentContext;
            _takeOffAttributesQueryDomainService = takeOffAttributesQueryDomainService;
        }

        public DistinctTakeOffAttributesFromAllProjectsResponse GetDistinctTakeOffAttributesFromAllProjects(GetAllDistinctTakeOffAttributesFromAllProjectsRequest request)
        {
            // UserId is read from the context when the call runs, not when the service is built,
            // and the domain service's response is returned unchanged.
            return _takeOffAttributesQueryDomainService.GetDistinctTakeOffAttributesFromAllProjects(_currentContext.UserId);
        }
    }
}
