/*
 * Validation result for one resource, holding its policy messages; AddValidationMessages takes a
 * batch of message strings at once.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate
{
    public interface IResourcePolicyValidationResult : IResourceForAccumulatingUsage, IEntity, IIdentifiable
    {
        IEnumerable<string> PolicyValidationMessages { get; }

        void AddValidationMessages(IEnumerable<string> message);
    }
}
