/*
 * Turns policy validation results into DTOs that pair each resource id with its breach messages.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ResourcePolicyValidationResultDtoDomainService: DomainService, IResourcePolicyValidationResultDtoDomainService
    {
        public IEnumerable<ResourcePolicyValidationResultDto> ToDtos(IEnumerable<IResourcePolicyValidationResult> policyResults)
        {
            // ToArray runs the projection at once, so the caller gets a fixed snapshot and each
            // result's messages are copied into a new list. A null input throws from Select.
            return policyResults.Select
                                    (p
                                         => new ResourcePolicyValidationResultDto
                                            {
                                                ResourceId = p.Id,
                                                PolicyBreachMessages = p.PolicyValidationMessages.ToList()
                                            })
                                .ToArray(); 
        }
    }
}
