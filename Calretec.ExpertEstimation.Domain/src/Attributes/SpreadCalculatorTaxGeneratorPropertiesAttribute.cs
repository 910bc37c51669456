/*
 * Tags a class with three flags: contributing, rate-only and provisional-sum. The setters are
 * private, so the flags are fixed when the attribute is built, and the attribute applies once per
 * class.
 */
namespace Calretec.ExpertEstimation.Domain.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class SpreadCalculatorTaxGeneratorPropertiesAttribute : System.Attribute
    {
        public bool IsContributing { get; private set; }

        public bool IsRateOnly { get; private set; }

        public bool IsProvisionalSum { get; private set; }

        /// <summary>
        /// All three flags are required positional arguments, so every use must state each one.
        /// </summary>
        public SpreadCalculatorTaxGeneratorPropertiesAttribute(bool isContributing, bool isRateOnly, bool isProvisionalSum)
        {
            IsContributing = isContributing;
            IsRateOnly = isRateOnly;
            IsProvisionalSum = isProvisionalSum;
        }
    }
}
