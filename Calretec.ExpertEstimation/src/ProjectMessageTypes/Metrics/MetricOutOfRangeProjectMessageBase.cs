/*
 * Holds the shared state and text building for metric results that fall outside a bound. A
 * subclass passes the name, the bound, the value, the result type and a comparison sign to the
 * static MessageName. MessageName compares the value and the bound after rounding both to three
 * decimals. If they differ, it produces "value sign bound". If they round to the same figure, it
 * instead says the result is off by about one unit in the third decimal. Every message raised
 * through this base gets the Metric source, a Highlight action and a default Warning level.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Metrics
{
    [ProjectMessageHeader(ProjectMessageHeading.Metrics)]
    public abstract class MetricOutOfRangeProjectMessageBase : ProjectMessage
    {
        /// <summary>
        /// Sets the number of decimals used both for the comparison and as the minimum shown
        /// precision. Changing it also changes the size of the "~" adjustment.
        /// </summary>
        private const int DisplayedValueScale = 3;

        /// <summary>
        /// Selects the number format, N or P, used when the text is rebuilt.
        /// </summary>
        protected readonly MetricResultType ResultType;
        protected readonly decimal Value;

        private static readonly ProjectMessageSource _source = ProjectMessageSource.Metric;
        private static readonly ProjectMessageViewAction _action = ProjectMessageViewAction.Highlight;

        protected MetricOutOfRangeProjectMessageBase()
        {
        }

        protected MetricOutOfRangeProjectMessageBase(string message, string details, Guid entityId, string entityName, decimal value, MetricResultType resultType)
            : base(_source, _action, message, details, entityId, entityName)
        {
            ResultType = resultType;
            Value = value;
        }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// The bound is shown at least to its own scale, as reported by Scale(), so a precise limit
        /// is not cut short. The value is always shown at exactly three decimals.
        /// </summary>
        protected static string MessageName(string name, decimal bounds, decimal value, MetricResultType resultType, char sign)
        {
            var roundedValue = decimal.Round(value, DisplayedValueScale);
            var roundedBound = decimal.Round(bounds, DisplayedValueScale);
            var formattedValue = FormattedValue(value, resultType, DisplayedValueScale);
            var formattedBound = FormattedValue(bounds, resultType, bounds.Scale());

            // The check is made on rounded figures so that a printed comparison never shows two
            // equal numbers. For example, a value of 1.0004 against a maximum of 1 rounds to 1.000
            // on both sides, so the trivial text is used.
            if (roundedValue != roundedBound)
                return NonTrivialDifferenceMessage(name, formattedBound, formattedValue, sign);
            else
                return TrivialDifferenceMessage(name, formattedValue, resultType);
        }

        private static string NonTrivialDifferenceMessage(string name, string expected, string actual, char sign)
        {
            return $"The result of Metric \"{name}\" ({actual}) is outside of the defined acceptable limits ({actual} {sign} {expected}).";
        }

        private static string TrivialDifferenceMessage(string name, string actual, MetricResultType resultType)
        {
            // Math.Pow returns the double 1000. Cast to decimal, the adjustment is exactly 0.001,
            // one unit at DisplayedValueScale.
            decimal trivialAdjustment = decimal.One / (decimal)Math.Pow(10, DisplayedValueScale);
            var formattedTrivialAdjustment = FormattedValue(trivialAdjustment, resultType, DisplayedValueScale);

            return $"The result of Metric \"{name}\" ({actual}) is outside of the defined acceptable limits by ~ {formattedTrivialAdjustment}.";
        }

        /// <summary>
        /// N pads the value with group separators to at least three decimals. P multiplies by 100,
        /// so it needs two fewer decimals: for example, 0.12345 with scale 5 gives P3, which is
        /// about "12.345%" depending on culture.
        /// </summary>
        private static string FormattedValue(decimal value, MetricResultType resultType, int scale)
        {
            switch (resultType)
            {
                case MetricResultType.Decimal:
                    return value.ToString($"N{Math.Max(scale, DisplayedValueScale)}");
                case MetricResultType.Percentage:
                    return value.ToString($"P{Math.Max(scale - 2, DisplayedValueScale)}");
            }

            // Any result type other than Decimal or Percentage raises an
            // ExpertEstimationException, and so does the construction of any message that formats
            // one.
            throw new ExpertEstimationException($"Unknown metric result type: \"{resultType}\"");
        }
    }
}
