/*
 * Returns the distinct take-off attributes held by the attribute cache manager across projects.
 * When server security is enabled, the result is restricted to the projects a user may access.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class TakeOffAttributesQueryDomainService : DomainService, ITakeOffAttributesQueryDomainService
    {
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;

        public TakeOffAttributesQueryDomainService(ITakeOffAttributeCacheManager takeOffAttributeCacheManager,
                                                   ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
        }

        public DistinctTakeOffAttributesFromAllProjectsResponse GetDistinctTakeOffAttributesFromAllProjects(Guid userId)
        {
            // The security state is read on each call. With security enabled, the user's available
            // project ids are passed to the cache manager. With security disabled, no user lookup
            // happens and null is passed instead.
            Guid[] projectsForCurrentUser = _securityConfigurationQueryDomainService.GetServerSecurityState().SecurityEnabled
                ? _securityConfigurationQueryDomainService.GetProjectsAvailableToUser(userId)
                : null;
            
            // ToList materialises the cache manager's result so the response carries a concrete
            // list.
            return new DistinctTakeOffAttributesFromAllProjectsResponse()
            {
                AttributeCache = _takeOffAttributeCacheManager.GetAllDistinctTakeOffAttributes(projectsForCurrentUser)
                    .ToList()
            };
        }
    }
}
