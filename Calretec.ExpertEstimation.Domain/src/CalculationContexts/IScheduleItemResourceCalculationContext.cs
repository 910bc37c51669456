/*
 * Contract for the resource data shared by schedule item calculations, and the base of both the
 * direct and overhead contexts.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface IScheduleItemResourceCalculationContext : ICalculationContextBase
    {
        // Resource stuff
        IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; }
        /// <summary>
        /// Maps a resource name to its id, alongside CalculatedResourcesById, which is keyed by id.
        /// </summary>
        IDictionary<string, Guid> ResourceIdsByName { get; set; }
        bool CalculateUnfinishedItems { get; }
        Guid ProjectId { get; set; }
    }
}
