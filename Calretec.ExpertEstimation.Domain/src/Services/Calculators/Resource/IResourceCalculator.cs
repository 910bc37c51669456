/*
 * Calculates resources in a schedule context and returns an array of ids; a flag, off by default,
 * requests empty results for an uncalculated project.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IResourceCalculator
    {
        Guid[] Calculate(IResourceScheduleCalculationContext context, bool generateEmptyResultsIfProjectUncalculated = false);
    }
}
