/*
 * Computes an item's spread result for the locked sell rates step. It first allocates value
 * through the nomination calculator according to the configured spread calculation type, then
 * derives overhead and hidden-item units and carbon factors from the allocated amounts on the same
 * SpreadResult. The units, carbon-factor and nomination calculators are injected and held
 * read-only, while rounding and finaliser strategies go to the base class. Subclasses set the sell
 * rate mode and may add work before calling this shared logic.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public abstract class LockedSellRateSpreadItemCalculatorBase : SpreadItemCalculatorBase
    {
        private readonly ISpreadUnitsCalculator _spreadUnitsCalculator;
        private readonly ISpreadCarbonFactorsCalculator _spreadCarbonFactorsCalculator;
        private readonly ISpreadNominationCalculator _spreadNominationCalculator;

        protected LockedSellRateSpreadItemCalculatorBase(ISpreadUnitsCalculator spreadUnitsCalculator,
                                                          ISpreadNominationCalculator spreadNominationCalculator,
                                                          ISpreadRoundingCalculator spreadRoundingCalculator,
                                                          ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
                                                          IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies) : base(spreadRoundingCalculator, itemFinalizerStrategies)
        {
            _spreadUnitsCalculator = spreadUnitsCalculator;
            _spreadNominationCalculator = spreadNominationCalculator;
            _spreadCarbonFactorsCalculator = spreadCarbonFactorsCalculator;
        }

        protected override void CalculateItemInternal(ISpreadItemCalculatorContext itemContext,
                                                         ISpreadCalculatorContext context)
        {
            // Order matters: the unit and carbon-factor steps below read AllocatedOverhead and
            // AllocatedHiddenItems from SpreadResult, so any values the nomination allocation
            // writes must be in place before them.
            AllocateValueFromNomination(itemContext, context);

            // Each call pairs a source selector (the allocated amount) with a target selector (the
            // units) and the matching pool. Overhead goes with the Overhead pool and hidden items
            // with the HiddenItem pool, so mixing selectors and pools would attribute values to
            // the wrong pool.
            _spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult,
                                                            i => i.AllocatedOverhead, i => i.OverheadUnits, context.Pools.Overhead, context.SpreadCalculatorSettings.SpreadCalculationType);

            _spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult,
                                                            i => i.AllocatedHiddenItems, i => i.HiddenUnits, context.Pools.HiddenItem, context.SpreadCalculatorSettings.SpreadCalculationType);

            // Carbon factors follow the same pattern as units, once per pool, reading the same
            // allocated amounts.
            _spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(
                itemContext.SpreadResult,
                i => i.AllocatedOverhead,
                i => i.OverheadCarbonFactors,
                context.Pools.Overhead,
                context.SpreadCalculatorSettings.SpreadCalculationType);

            _spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(
                itemContext.SpreadResult,
                i => i.AllocatedHiddenItems,
                i => i.HiddenCarbonFactors,
                context.Pools.HiddenItem,
                context.SpreadCalculatorSettings.SpreadCalculationType);
        }

        /// <summary>
        /// Marks the result as nominated, then dispatches on the calculation type:
        /// ResourceTypeContent allocates by resource types and ItemValue allocates by item value.
        /// For any other type nothing is allocated, but HasNomination still stays true.
        /// </summary>
        protected void AllocateValueFromNomination(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            itemContext.SpreadResult.HasNomination = true;

            if (context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent)
            {
                _spreadNominationCalculator.AllocateNominationBasedOnResourceTypes(
                    context, itemContext);
            }
            else if (context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue)
            {
                _spreadNominationCalculator.AllocateNominationBasedOnItemValue(context, itemContext);
            }
        }

        #region IItemSpreadCalculator

        /// <summary>
        /// Subclasses inherit this step unless they override it, so every locked sell rate variant
        /// runs in the LockedSellRates stage.
        /// </summary>
        public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.LockedSellRates;

        #endregion
    }
}
