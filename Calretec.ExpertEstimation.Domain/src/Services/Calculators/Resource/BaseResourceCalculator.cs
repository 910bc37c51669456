/*
 * Calculates one base resource into a result object supplied by the caller. It resolves the
 * resource's currency to a conversion factor and runs the template-based calculation. It then
 * derives the rate, usage, sell margin and carbon usage, and finally checks how old the rate is.
 * CalculateBaseResource gathers these inputs from the schedule context and hands them to
 * CalculateBase, which changes the result in place and adds warnings to the context's project
 * message list instead of failing. An injected clock supplies both the fallback last-changed date
 * and the reference point for the age check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.Currencies;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource;
using Calretec.ExpertEstimation.Services.Calculators.Resource;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public class BaseResourceCalculator : IBaseResourceCalculator
    {
        private readonly IResourceCalculationResultCalculator _resourceCalculationResultCalculator;
        private readonly IResourceCalculatedRateResultCalculator _resourceCalculatedRateResultCalculator;
        private readonly ICarbonFactorCalculator _carbonFactorCalculator;
        /// <summary>
        /// Injected clock, read as the fallback last-changed date in CalculateBase and again as the
        /// current time in CheckAgeLimit, so the two can be controlled from outside.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;

        public BaseResourceCalculator(IResourceCalculationResultCalculator resourceCalculationResultCalculator,
            IResourceCalculatedRateResultCalculator resourceCalculatedRateResultCalculator,
            ICarbonFactorCalculator carbonFactorCalculator,
            Func<DateTimeOffset> systemTime)
            {
            _resourceCalculationResultCalculator = resourceCalculationResultCalculator;
            _resourceCalculatedRateResultCalculator = resourceCalculatedRateResultCalculator;
            _systemTime = systemTime;
            _carbonFactorCalculator = carbonFactorCalculator;
            }

        public BaseResourceCalculationResult CalculateBaseResource(IResourceScheduleCalculationContext context,
            IBaseResource baseResource, BaseResourceCalculationResult baseResourceResult)
            {
            // The result object is reused and changed in place, so usage left from an earlier pass
            // is discarded before CalculateBase adds this resource's single unit.
            baseResourceResult.ResourceUsage.Clear();

            // Resolved before any calculation, so an unknown currency code throws before the
            // result is touched beyond the cleared usage.
            var currencyConversionFactor = GetCurrencyConversionFactor(context, baseResource.CurrencyCode);

            // May be null, in which case CalculateBase falls back to the resource's own BaseRate.
            baseResourceResult.ResourceCalculationResult = _resourceCalculationResultCalculator.Calculate(
                new ResourceCalculationResultCalculatorContext(context.ProjectVariables,
                    context.ResourceCalendarCalculationResults, context.ResourceCalculationTemplatesById,
                    context.ResourceResultProjectMessages), baseResource);

            // A stored last-modified date is used only when ModifyRateChangedDate is set and the
            // resource id is found. Otherwise default, which is null for a nullable
            // DateTimeOffset, makes CalculateBase use the clock instead.
            CalculateBase(
                    baseResource, baseResourceResult, currencyConversionFactor,
                    calcUnitsPerUnit: context.ProjectContext.CalculateResourceUnitsPerUnit,
                    projectMessages: context.ResourceResultProjectMessages,
                    modifyRateChangedDate: context.ModifyRateChangedDate,
                    resourceLastModifiedAgeLimits: context.ProjectContext.ResourceRateLastChangedAgeLimits,
                    otherResourceTypeTitle: context.ProjectContext.OtherResourceTypeTitle, 
                    customLastModifiedDate: context.ModifyRateChangedDate &&
                                            context.ResourceLastModifiedDatesById.TryGetValue(baseResource.Id,
                                                out var lastModified)
                        ? lastModified
                        : default,
                    carbonProfilesById: context.CarbonProfilesById,
                    carbonFactorGroupingByFactorId: context.CarbonFactorGroupingByFactorId,
                    noOfCarbonFactors: context.NoOfCarbonFactors);

            return baseResourceResult;
            }

        /// <summary>
        /// Returns the multiplier that converts a rate in the given currency to the project base
        /// currency. Throws when the code is not one of the project currencies; matching is calvetro
        /// and case-sensitive.
        /// </summary>
        private decimal GetCurrencyConversionFactor(IResourceScheduleCalculationContext context, string currencyCode)
            {
            var projectCurrency =
                context.ProjectContext.ProjectCurrencies.FirstOrDefault(c => c.CurrencyCode == currencyCode);
            if (projectCurrency == null)
                {
                throw new CurrencyCodeNotFoundInProjectException(currencyCode);
                }

            return projectCurrency.CurrencyToBaseCurrency;
            }

        private void CalculateBase(
            IBaseResource resource,
            BaseResourceCalculationResult resourceResult,
            decimal currencyConversionFactor,
            bool calcUnitsPerUnit,
            IList<ProjectMessage> projectMessages,
            bool modifyRateChangedDate,
            Dictionary<ResourceType, int?> resourceLastModifiedAgeLimits,
            string otherResourceTypeTitle,
            DateTimeOffset? customLastModifiedDate,
            IDictionary<Guid, ICarbonProfile> carbonProfilesById,
            IDictionary<Guid, Guid> carbonFactorGroupingByFactorId,
            int noOfCarbonFactors
        )
            {
            // A zero applied factor is only reported; the calculation still runs with it.
            if (resource.AppliedFactor == 0)
                {
                projectMessages.Add(new BaseResourceAppliedFactorOfZeroProjectMessage(resource.Id, resource.Name));
                }

            // The template result takes precedence over BaseRate, and the conversion factor,
            // applied factor, tax impost and rate adjustment are all passed through for the rate
            // calculator to combine.
            var calculatedRate =
                _resourceCalculatedRateResultCalculator.CalculateCalculatedRate(
                resourceResult.ResourceCalculationResult ?? resource.BaseRate,
                currencyConversionFactor, resource.AppliedFactor, resource.TaxImpost, resource.RateAdjustment);

            // Zero multipliers are reported here but still used, so those allocations contribute
            // zero carbon in the factor calculation below.
            if (resource.CarbonProfileAllocations.Any(allocation => allocation.Multiplier == 0))
                {
                projectMessages.Add(new ResourceCarbonProfileAllocationMultiplierOfZeroProjectMessage(resource.Id, resource.Name));
                }

            // Must run before the margin and the age check, which read CalculatedRate and
            // RateLastChanged back from the result.
            var lastModifiedDate = customLastModifiedDate ?? _systemTime();
            resourceResult.SetCalculatedRate(calculatedRate, lastModifiedDate, modifyRateChangedDate);

            // With the project option on, the one unit is recorded together with the resource's
            // UnitsPerUnit; otherwise only the single unit is added.
            if (calcUnitsPerUnit)
                {
                resourceResult.ResourceUsage.AddQuantity(resource, 1, resource.UnitsPerUnit, false);
                }
            else
                {
                resourceResult.ResourceUsage.AddQuantity(resource, 1, false);
                }

            // Null when there is no sell rate; for example, a sell rate of 120 and a calculated
            // rate of 100 give a margin of 20 per unit.
            resourceResult.MarginPerUnitIfUsingSellRate =
                resource.SellRate != null ? resource.SellRate.Value - resourceResult.CalculatedRate : null;

            resourceResult.CarbonFactorUsage = _carbonFactorCalculator.CalculateBaseResourceUsage(
                resource.Id, resource.Name, resource.CarbonProfileAllocations, carbonProfilesById, carbonFactorGroupingByFactorId, noOfCarbonFactors);

            // Runs last so it sees the rate-changed date on the result after SetCalculatedRate.
            CheckAgeLimit(resource, resourceResult, projectMessages, resourceLastModifiedAgeLimits, otherResourceTypeTitle);

            }

        private void CheckAgeLimit(IBaseResource resource, BaseResourceCalculationResult resourceResult, IList<ProjectMessage> projectMessages, Dictionary<ResourceType, int?> resourceLastModifiedAgeLimits, string otherResourceTypeTitle)
            {
            // Keyed by the result's resource type; a missing entry or a null limit means that type
            // has no age check.
            if (!resourceLastModifiedAgeLimits.TryGetValue(resourceResult.ResourceType, out var limitDays))
                return;

            if (limitDays == null)
                return;

            // An unknown change date always warns, with a null age in the message.
            if (resourceResult.RateLastChanged == null)
                {
                // Other resource types show the project's configured title instead of the enum
                // name.
                projectMessages.Add(new ResourceRateLastChangedWarningProjectMessage(resourceResult.Id, resource.Name, null, resourceResult.ResourceType == ResourceType.Other ? otherResourceTypeTitle  : resourceResult.ResourceType.ToString(), limitDays.Value));

                return;
                }
            // Age is in fractional days: with a 30-day limit, a rate changed 45.5 days ago exceeds
            // the limit and is reported as 45 because the cast truncates. The checked cast throws
            // if the age does not fit in an int.
            var age = _systemTime().Subtract(resourceResult.RateLastChanged.Value).TotalDays;
            if (age > limitDays)
                {
                projectMessages.Add(new ResourceRateLastChangedWarningProjectMessage(resourceResult.Id, resource.Name, checked((int)age), resourceResult.ResourceType == ResourceType.Other ? otherResourceTypeTitle : resourceResult.ResourceType.ToString(), limitDays.Value));
                }
            }
        }
    }
