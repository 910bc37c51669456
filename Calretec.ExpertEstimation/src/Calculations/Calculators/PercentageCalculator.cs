/*
 * Divides a value by a total and returns a fraction rather than a figure multiplied by 100. It
 * returns zero when either input is missing or zero; 25 and 200 give 0.125.
 */
namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public static class PercentageCalculator
    {
        public static decimal CalculatePercentage(decimal? value, decimal? total)
        {
            if (!value.HasValue || !total.HasValue)
            {
                return decimal.Zero;
            }

            return CalculatePercentage(value.Value, total.Value);
        }

        public static decimal CalculatePercentage(decimal value, decimal total)
        {
            if (value == decimal.Zero || total == decimal.Zero)
            {
                return decimal.Zero;
            }

            return value / total;
        }
    }
}
