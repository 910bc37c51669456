/*
 * Holds a ResourceUsage per referenced line, keyed by Guid; the dictionary itself is settable.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IAccumulateReferencedLineResourceUsage
    {
        Dictionary<Guid, ResourceUsage> ReferencedLineResourceUsage { get; set; }
    }
}
