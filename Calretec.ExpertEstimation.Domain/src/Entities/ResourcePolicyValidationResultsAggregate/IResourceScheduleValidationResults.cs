/*
 * Persistable holder of a settable list of per-resource policy validation results.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate
{
    public interface IResourceScheduleValidationResults : IGetPersisted
    {
        List<IResourcePolicyValidationResult> ResourceValidationResults { get; set; }
    }
}
