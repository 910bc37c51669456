/*
 * Calls two formula functions directly, with the same arguments a formula line would pass. One is
 * the arctangent function with a radians argument. The other is the code sell value lookup, run
 * against a metric sheet context that holds a single code set.
 */
using System;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// Formula functions called as a formula line calls them.
    /// </summary>
    public class FormulaFunctionTests
    {
        [Fact]
        public void ArcTangentOfNinetyIsFinite()
        {
            // 90 is taken in radians, and the result is compared with Math.Atan to 6 decimal
            // places.
            var result = ArctanFunction.Function(90m, new StringConstantReference("radians"));

            Assert.Equal(Math.Atan(90), (double)result.Value, 6);
        }

        [Fact]
        public void CodeSellValueCountsANegativeIncome()
        {
            var codeSet = new CodeSetDto { Id = Guid.NewGuid(), Reference = "CS" };
            codeSet.Items.Add(new CodeDto { Id = Guid.NewGuid(), LookupValue = "A1", Income = 100m });
            codeSet.Items.Add(new CodeDto { Id = Guid.NewGuid(), LookupValue = "A2", Income = -40m });
            // Only the final argument, the code sets, matters here; the other arguments are left
            // null, zero or default.
            var sheet = new MetricCalculationSheetCalculationContext(Guid.NewGuid(), null, new MetricCalculationSheetCalculationModel(null), "", null, null, default, null, null,
                null, 0m, null, 0m, null, 0m, null, 0m, null, 0m, 0m, 0m, 0m, 0m, 0m, null, null, null, null, null, null, null, null, new[] { codeSet });

            // The pattern "A*" covers both A1 and A2, so the sell value is 100 + (−40) = 60 and
            // the negative income lowers the sum.
            var result = GetCodeSellValueFunction.Function(new MetricCalculationSheetLineCalculationContext(sheet, null),
                new StringConstantReference("CS"), new StringConstantReference("A*"));

            Assert.Equal(60m, result);
        }
    }
}
