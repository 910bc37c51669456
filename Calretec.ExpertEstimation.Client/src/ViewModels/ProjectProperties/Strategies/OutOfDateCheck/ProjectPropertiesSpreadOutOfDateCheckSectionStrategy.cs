/*
 * Compares the spread section of an existing and a new project properties model and returns true
 * as soon as any setting differs. The flat settings cover rounding, where allocations fall
 * relative to each kind of spread, the calculation and zero-value types and several thresholds.
 * After them the rounding brackets are compared as an unordered collection.
 */
using System;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    public sealed class ProjectPropertiesSpreadOutOfDateCheckSectionStrategy : ProjectPropertiesOutOfDateCheckSectionStrategyBase<ProjectPropertiesSpreadClientDataModel>
    {
        public override ProjectPropertiesSection Section => ProjectPropertiesSection.Spreads;

        /// <inheritdoc />
        protected override bool IsSectionOutOfDate(ProjectPropertiesSpreadClientDataModel existingSectionModel, ProjectPropertiesSpreadClientDataModel newSectionModel)
        {
            // Each check compares one setting, and any single difference is enough to flag the
            // whole section without looking at the rest.
            if (existingSectionModel.AlwaysRoundupSellRates != newSectionModel.AlwaysRoundupSellRates)
            {
                return true;
            }
            if (existingSectionModel.AllocationsBeforePostMarginSpread != newSectionModel.AllocationsBeforePostMarginSpread)
            {
                return true;
            }
            if (existingSectionModel.AllocationsBeforeHiddenSpread != newSectionModel.AllocationsBeforeHiddenSpread)
            {
                return true;
            }
            if (existingSectionModel.AllocationsBeforeMarginSpread != newSectionModel.AllocationsBeforeMarginSpread)
            {
                return true;
            }
            if (existingSectionModel.AllocationsBeforeOverheadSpread != newSectionModel.AllocationsBeforeOverheadSpread)
            {
                return true;
            }
            if (existingSectionModel.AllocationsBeforePreMarginSpread != newSectionModel.AllocationsBeforePreMarginSpread)
            {
                return true;
            }
            if (existingSectionModel.AllocationsBeforeRiskAndOpportunitySpread != newSectionModel.AllocationsBeforeRiskAndOpportunitySpread)
            {
                return true;
            }
            if (existingSectionModel.AllocationsReceiveNormalSpread != newSectionModel.AllocationsReceiveNormalSpread)
            {
                return true;
            }
            if (existingSectionModel.SellTotalRoundToDecimalPlaces != newSectionModel.SellTotalRoundToDecimalPlaces)
            {
                return true;
            }
            if (existingSectionModel.SpreadCalculationType != newSectionModel.SpreadCalculationType)
            {
                return true;
            }
            if (existingSectionModel.SpreadAllocationToZeroValueType != newSectionModel.SpreadAllocationToZeroValueType)
            {
                return true;
            }
            // The three thresholds are compared for exact equality with no tolerance, so any
            // change at all flags the section.
            if (existingSectionModel.MiscloseThreshold != newSectionModel.MiscloseThreshold)
            {
                return true;
            }
            if (existingSectionModel.EffectiveMarkupLowerThreshold != newSectionModel.EffectiveMarkupLowerThreshold)
            {
                return true;
            }
            if (existingSectionModel.EffectiveMarkupUpperThreshold != newSectionModel.EffectiveMarkupUpperThreshold)
            {
                return true;
            }
            if (existingSectionModel.RateOnlyItemsUseSameRoundingRulesAsContributingItems != newSectionModel.RateOnlyItemsUseSameRoundingRulesAsContributingItems)
            {
                return true;
            }
            if (existingSectionModel.LockedSellRatesNominatedValuesAreSubjectToRounding != newSectionModel.LockedSellRatesNominatedValuesAreSubjectToRounding)
            {
                return true;
            }

            // Comparing counts first catches a bracket added to the new model, since the loop
            // below only searches the new list for each existing bracket.
            if (existingSectionModel.RoundingBrackets.Count != newSectionModel.RoundingBrackets.Count)
            {
                return true;
            }

            foreach (var existingRoundingBracket in existingSectionModel.RoundingBrackets)
            {
                // A bracket is unchanged only if some new bracket has the same
                // RoundToDecimalPlaces, ValueUpTo and IsRateOnly, wherever it sits in the list.
                // For example, an existing bracket of 2 places up to 100 that is not rate-only
                // finds no match against a new bracket of 2 places up to 100 that is rate-only, so
                // the method returns true. Two identical new brackets that both match make
                // SingleOrDefault throw.
                var newRoundingBracket = newSectionModel.RoundingBrackets
                    .SingleOrDefault(bracket => bracket.RoundToDecimalPlaces == existingRoundingBracket.RoundToDecimalPlaces
                        && bracket.ValueUpTo == existingRoundingBracket.ValueUpTo
                        && bracket.IsRateOnly == existingRoundingBracket.IsRateOnly);
                if (newRoundingBracket == null)
                {
                    return true;
                }
            }

            // Reached only when every flat setting matched and every existing bracket found its
            // counterpart.
            return false;
        }
    }
}
