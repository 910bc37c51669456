using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    /// <summary>
    /// This calculator should run for calculation models that have results and are NOT considered DCIs
    /// It's assumed they're in the ResourceResults collection
    /// </summary>
    public class CodeSetResourceUsageResourceEffectiveSellRateCalculator : ICodeSetResourceUsageResourceEffectiveSellRateCalculator, IAmACodeAllocationCalculatorDependency
    {
        private readonly ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContextBuilder _contextBuilder;
        private readonly INonMarkupMarginResourceSellRateApplicator _nonMarkupMarginResourceSellRateApplicator;
        private readonly IResourceSellRateGenerator _resourceSellRateGenerator;

        public CodeSetResourceUsageResourceEffectiveSellRateCalculator(ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContextBuilder contextBuilder,
                                                                       INonMarkupMarginResourceSellRateApplicator nonMarkupMarginResourceSellRateApplicator,
                                                                       IResourceSellRateGenerator resourceSellRateGenerator)
        {
            _contextBuilder = contextBuilder;
            _nonMarkupMarginResourceSellRateApplicator = nonMarkupMarginResourceSellRateApplicator;
            _resourceSellRateGenerator = resourceSellRateGenerator;
        }

        /// <summary>
        /// Returns null when no resource sell rates apply: a null model or spread, an overhead item
        /// whose values come from spread results, a non-root item, or an excluded item.
        /// </summary>
        public IDictionary<Guid, decimal> Calculate(ICodeSetResourceUsageCalculatorContext context,
                                                    ICostScheduleItemCalculationModel costScheduleItemCalculationModel,
                                                    ICostScheduleItemSpreadResultCalculationModel spreadResult)
        {
            //  if the parent is not set, and we arent asking for this specific one, there 
            //  is no need for resource based sell rates at all
            if (costScheduleItemCalculationModel == null)
            {
                return null;
            }

            if (spreadResult == null)
            {
                return null;
            }

            //  If we are building the sell rates for the OH cost, but we are not allowed to
            if (context.CodeSet.ValuesCalculatedBasedOnSpreadResults &&
                costScheduleItemCalculationModel is OverheadCostScheduleItemCalculationModel)
            {
                return null;
            }

            //  Only calculate the resource sell rates for root costschedule items
            if (!costScheduleItemCalculationModel.IsRoot || costScheduleItemCalculationModel.IsEffectivelyExcluded)
            {
                return null;
            }

            // The context carries the sell rate dictionary that each resource type pass updates in
            // place and that is returned at the end.
            var sellRateContext = this._contextBuilder.Build(context,
                                                             costScheduleItemCalculationModel,
                                                             spreadResult);

            // For each type, generation runs before the non-overhead margin is applied, so that
            // margin adjusts rates that already exist.
            foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
            {
                this._resourceSellRateGenerator.GenerateResourceSellRatesForResourceType(context,
                                                                                         sellRateContext,
                                                                                         resourceType);

                //  Apply the non-overhead applied margin to the sell rates. Overhead margin will be applied 
                //  BEFORE the resource results are calculated using the overhead margin redistributer
                this._nonMarkupMarginResourceSellRateApplicator.ApplyNonMarginMarkupToSellRates(context,
                                                                                                sellRateContext,
                                                                                                resourceType);
            }

            return sellRateContext.CurrentResourceSellRates;
        }
    }
}
