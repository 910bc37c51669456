/*
 * Shared numeric checks. Each value is turned into text and parsed as a decimal, so numbers and
 * numeric strings both work and anything unparsable fails; null returns isNullable.
 */
namespace Calretec.ExpertEstimation.Validation
{
    public static class Validator
    {
        /// <summary>
        /// This is 10^14, so the accepted range runs from -10^14 inclusive to 10^14 exclusive:
        /// 99,999,999,999,999 passes and 100,000,000,000,000 fails.
        /// </summary>
        public static readonly decimal NumberLimit = 100_000_000_000_000M;

        private static readonly decimal PercentageLimit = 10M;

        public static bool IsValidNumber(object value, bool isNullable)
        {
            if (value == null)
            {
                return isNullable;
            }

            return decimal.TryParse(value.ToString(), out var decimalValue) && decimalValue < NumberLimit && decimalValue >= -NumberLimit;
        }

        public static bool IsValidPercentage(object value, bool isNullable)
        {
            if (value == null)
            {
                return isNullable;
            }

            return decimal.TryParse(value.ToString(), out var decimalValue) && decimalValue < PercentageLimit && decimalValue > -PercentageLimit;
        }
    }
}
