using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
	// ReSharper disable once InconsistentNaming
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    [FunctionAlias("TrapArea")]
    public static class TrapezoidAreaFunction
    {
        /// <summary>
        ///     Returns the area of a trapezoid
        /// </summary>
        /// <param name="base1">The first base of the trapezoid</param>
        /// <param name="base2">The second base of the trapezoid</param>
        /// <param name="height">The height of the trapezoid</param>
        /// <returns>
        ///     The area of a trapezoid.
        /// </returns>
        // ReSharper disable once UnusedMember.Global
        [Description("Returns the area of a trapezoid")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(
            [Description("The first base of the trapezoid")] decimal? base1,
            [Description("The second base of the trapezoid")] decimal? base2,
            [Description("The height of the trapezoid")] decimal? height)
        {
            const int divisor = 2;

            // Null, zero and negative bases are all rejected with the same ArgumentException type,
            // unlike the sphere function, which uses ArgumentNullException for null.
            if (!base1.HasValue || base1 <= 0)
            {
                throw new ArgumentException("First Base must be greater than 0.", nameof(base1));
            }

            if (!base2.HasValue || base2 <= 0)
            {
                throw new ArgumentException("Second Base must be greater than 0.", nameof(base2));
            }

            if (!height.HasValue || height <= 0)
            {
                throw new ArgumentException("Height must be greater than 0.", nameof(height));
            }

            // Sum of the bases times the height, halved next: bases 3 and 5 with height 4 give (3
            // + 5) * 4 = 32, then 16.
            var result = (base1 + base2) * height;
            // The divisor is converted explicitly so the division stays in decimal arithmetic.
            var decimalDivisor = (decimal)divisor;
            return result / decimalDivisor;
        }
    }
}
