/*
 * Locked sell rate calculator for the IgnoreSellRates mode. It adds no behaviour of its own: it
 * only passes its injected calculators to the base class, so nomination allocation followed by
 * overhead and hidden-item units and carbon factors runs unchanged.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public class LockedSellRateSpreadItemIgnoreSellRatesCalculator : LockedSellRateSpreadItemCalculatorBase
    {
        public LockedSellRateSpreadItemIgnoreSellRatesCalculator(ISpreadUnitsCalculator spreadUnitsCalculator,
                                                                 ISpreadNominationCalculator spreadNominationCalculator,
                                                                 ISpreadRoundingCalculator spreadRoundingCalculator,
                                                                 ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
                                                                 IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies)
            : base(spreadUnitsCalculator, spreadNominationCalculator, spreadRoundingCalculator, spreadCarbonFactorsCalculator, itemFinalizerStrategies)
        {
        }

        #region IItemSpreadStockCalculator

        /// <summary>
        /// The mode value is what sets this calculator apart from the SellRatesOnResources variant,
        /// which also records margin from resource sell rates before running the same shared steps.
        /// </summary>
        public override CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;

        #endregion
    }
}
