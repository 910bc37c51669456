/*
 * Computes the area of an ellipse from its two full diameters, halving each one to a semi-axis
 * before multiplying by pi in decimal.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class EllipseAreaFunction
    {
        #region Methods

        [Description("Returns the area of an ellipse")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The length of the largest diameter")] decimal? lengthA,
            [Description("The length of the smallest diameter")] decimal? lengthB)
        {
            // This is an int, but in the divisions below it converts implicitly to decimal.
            // Halving is therefore decimal division, so an odd length such as 3 keeps its
            // fraction.
            var two = 2;

            if (!lengthA.HasValue) throw new ArgumentNullException("lengthA");
            if (!lengthB.HasValue) throw new ArgumentNullException("lengthB");
            // Only the signs are checked. Nothing requires lengthA to be at least lengthB, and
            // because the product is symmetric, swapped arguments give the same area.
            if (lengthA < 0) throw new ArgumentException("Length A must be greater than or equal to 0.", "lengthA");
            if (lengthB < 0) throw new ArgumentException("Length B be greater than or equal to 0.", "lengthB");

            // Returns pi·(A/2)·(B/2). For A = 4 and B = 2 this is 3.14159265358979·2·1 =
            // 6.28318530717958.
            return 3.14159265358979m * (lengthA / two) * (lengthB / two);
        }

        #endregion Methods
    }
}
