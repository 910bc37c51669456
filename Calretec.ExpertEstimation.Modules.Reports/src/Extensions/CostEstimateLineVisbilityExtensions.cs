/*
 * Translates a cost estimate line visibility setting into the matching report display type, with
 * one case for each of the four named values.
 */
using System;
using System.Runtime.CompilerServices;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Extensions
{
    public static class CostEstimateLineVisbilityExtensions
    {
        public static CostEstimatesToShow GetDisplayType(this CostEstimateLineVisibility value)
        {
            // Any value outside the four mapped cases, such as an unnamed integer cast to the
            // enum, throws InvalidOperationException instead of falling back to a default.
            return value switch
            {
                CostEstimateLineVisibility.All => CostEstimatesToShow.All,
                CostEstimateLineVisibility.AllExceptExcluded => CostEstimatesToShow.AllExceptExcluded,
                CostEstimateLineVisibility.NoCostEstimates => CostEstimatesToShow.None,
                CostEstimateLineVisibility.Summary => CostEstimatesToShow.Summary,
                _ => throw new InvalidOperationException("Line visibility not mapped"),
            };
        }
    }
}
