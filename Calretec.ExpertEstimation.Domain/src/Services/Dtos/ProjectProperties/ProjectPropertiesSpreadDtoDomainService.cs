/*
 * Copies a project's spread calculator settings into a ProjectPropertiesSpreadDto. Rounding
 * brackets are projected one to one, in their existing order, into SpreadRoundingBracketDto
 * values. Each carries the bracket's upper value, decimal places and rate-only flag.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties;

public class ProjectPropertiesSpreadDtoDomainService : DomainService, IProjectPropertiesSpreadDtoDomainService
{
    public ProjectPropertiesSpreadDto ToDto(Project project)
    {
        // ToList materializes the brackets at once, so the DTO holds a list rather than a deferred
        // query over the project's settings.
        var spreadRoundingBrackets = project.SpreadCalculatorSettings.RoundingBrackets.Select(b => new SpreadRoundingBracketDto(b.ValueUpTo, b.RoundToDecimalPlaces, b.IsRateOnly))
            .ToList();

        // Arguments are positional and must follow the DTO constructor's parameter order. Several
        // share a type, so swapping two of them still compiles but moves values between fields.
        var result = new ProjectPropertiesSpreadDto(project.SpreadCalculatorSettings.AlwaysRoundupSellRates,
            project.SpreadCalculatorSettings.SellTotalRoundToDecimalPlaces,
            project.SpreadCalculatorSettings.MiscloseThreshold,
            spreadRoundingBrackets,
            project.SpreadCalculatorSettings.AllocationsReceiveNormalSpread,
            project.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread,
            project.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread,
            project.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread,
            project.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread,
            project.SpreadCalculatorSettings.AllocationsBeforeMarginSpread,
            project.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread,
            project.SpreadCalculatorSettings.SpreadCalculationType,
            project.SpreadCalculatorSettings.SpreadAllocationToZeroValueType,
            project.SpreadCalculatorSettings.EffectiveMarkupUpperThreshold,
            project.SpreadCalculatorSettings.EffectiveMarkupLowerThreshold,
            project.SpreadCalculatorSettings.RateOnlyItemsUseSameRoundingRulesAsContributingItems,
            project.SpreadCalculatorSettings.LockedSellRatesNominatedValuesAreSubjectToRounding);

        return result;
    }
}
