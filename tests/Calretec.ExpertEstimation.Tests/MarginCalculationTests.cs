/*
 * Checks the regular margin calculator against one shared cost context. A margin on total cost is
 * taken as a plain percentage of the costs. A margin on contract value grosses up the basic
 * contract value plus the cost margins. Contract value margins that together reach 100% must be
 * refused.
 */
using System;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.Margin;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// Regular project margins: a margin on total cost is a percentage of the costs; a margin on
    /// contract value grosses up the basic contract value plus the cost margins.
    /// </summary>
    public class MarginCalculationTests
    {
        /// <summary>
        /// Only the first three figures and the twelfth are non-zero: 1000, 800, 200 and 1000. The
        /// cost margin's results are traced against these figures.
        /// </summary>
        private static RegularMarginCalculatorContext Context(params IProjectMargin[] margins) =>
            new RegularMarginCalculatorContext(1000m, 800m, 200m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 1000m, margins);

        [Fact]
        public void CostAndContractValueMarginsAreCalculated()
        {
            var overall = ProjectMarginExportModel.Create(MarginConstants.Overall, 0.1m, MarginCalculationType.OnTotalCost, true);
            var corporate = ProjectMarginExportModel.Create(MarginConstants.Corporate, 0.2m, MarginCalculationType.OnContractValue, true);

            // Each margin is worked out on its own, and the results are keyed by the margin's Id.
            var results = new RegularMarginCalculator().IndividuallyCalculateContractValueMargins(Context(overall, corporate));

            // The overall margin is 0.1 × 1000 = 100 on the whole cost, and 0.1 × 800 = 80 on the
            // 800 figure.
            Assert.Equal(100m, results[overall.Id].Total);
            Assert.Equal(80m, results[overall.Id].DirectMargin);
            // (1000 + 100) / (1 - 0.2) - (1000 + 100)
            Assert.Equal(275m, results[corporate.Id].ContractValueMargin);
        }

        [Fact]
        public void ContractValueMarginsOfOneHundredPercentAreRejected()
        {
            // The two rates add up to 0.6 + 0.4 = 1.0, so grossing up by 1 − 1.0 would leave
            // nothing to divide by.
            var overall = ProjectMarginExportModel.Create(MarginConstants.Overall, 0.6m, MarginCalculationType.OnContractValue, true);
            var corporate = ProjectMarginExportModel.Create(MarginConstants.Corporate, 0.4m, MarginCalculationType.OnContractValue, true);

            // ThrowsAny passes whatever exception type is thrown, so the test only fixes that
            // combining fails.
            Assert.ThrowsAny<Exception>(() => new RegularMarginCalculator().CombineContractValueMargins(Context(overall, corporate)));
        }
    }
}
