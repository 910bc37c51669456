/*
 * Persistable holder of a settable list of resource calculation sheet calculation results.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate
{
    public interface IResourceCalculationSheetCalculationResults : IGetPersisted
    {
        List<IResourceCalculationSheetCalculationResult> Items { get; set; }
    }
}
