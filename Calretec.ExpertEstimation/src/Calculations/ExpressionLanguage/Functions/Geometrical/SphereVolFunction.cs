using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
	// ReSharper disable once InconsistentNaming
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    public static class SphereVolFunction
    {
        /// <summary>
        ///     Returns the volume of a sphere
        /// </summary>
        /// <param name="radius">The radius of the sphere</param>
        /// <returns>
        ///     The volume of a sphere.
        /// </returns>
        // ReSharper disable once UnusedMember.Global
        [Description("Returns the volume of a sphere")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(
            [Description("The radius of the sphere")] decimal? radius)
        {
            // A null radius is rejected rather than passed through, so this function never returns
            // null.
            if (!radius.HasValue)
            {
                throw new ArgumentNullException(nameof(radius));
            }

            // Zero is allowed and yields a volume of zero; only negative radii are rejected.
            if (radius.Value < 0)
            {
                throw new ArgumentException("Radius must be greater than or equal to 0.", nameof(radius));
            }

            const decimal PI = 3.141592653589793238462643M;
            // Cubing is done before scaling, so a radius of 2 gives 4/3 * PI * 8, about 33.51.
            // Very large radii can overflow decimal and throw OverflowException.
            return 4M / 3M * PI * (radius * radius * radius);
        }
    }
}
