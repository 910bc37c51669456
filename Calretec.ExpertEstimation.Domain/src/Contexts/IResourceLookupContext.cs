/*
 * Contract for looking up resources and their calculated result summaries, both keyed by resource
 * id.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Contexts
{
    public interface IResourceLookupContext
    {
        IDictionary<Guid, IUpdatableResource> ResourcesById { get; }
        IDictionary<Guid, IResourceCalculationResultSummary> ResourceResultsById { get; }
    }
}
