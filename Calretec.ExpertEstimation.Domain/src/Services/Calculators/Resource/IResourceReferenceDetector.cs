/*
 * Given a set of resource ids and the resources, returns a map from Guid to string covering direct
 * and indirect references.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IResourceReferenceDetector
    {
        IDictionary<Guid, string> GetDirectAndIndirectReferences(ISet<Guid> resourceIds, IEnumerable<IResource> resources);
    }
}
