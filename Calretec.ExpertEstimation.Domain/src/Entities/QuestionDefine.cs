/*
 * Holds one question define: its order, name, question text and a numeric value with a default,
 * optional bounds and optional decimal places. Every value change, construction included, goes
 * through SetValues, which rejects values outside the bounds and bounds that are out of order.
 * Order number, name and question have plain setters with no checks.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public class QuestionDefine : ValueObject, IQuestionDefine
    {
        /// <summary>
        /// Json.NET uses this constructor when deserialising, so stored data passes through
        /// SetValues again and can throw.
        /// </summary>
        [JsonConstructor]
        public QuestionDefine(int orderNumber, string name, decimal? value, decimal defaultValue, string question, int? decimalPlaces, decimal? minValue, decimal? maxValue)
        {
            OrderNumber = orderNumber;
            Name = name;
            Question = question;
            SetValues(value, defaultValue, minValue, maxValue, decimalPlaces);
        }

        public int OrderNumber { get; private set; }

        public string Name { get; private set; }

        public string Question { get; private set; }

        public decimal? Value { get; private set; }

        public decimal DefaultValue { get; private set; }

        public int? DecimalPlaces { get; private set; }

        public decimal? MinValue { get; private set; }

        public decimal? MaxValue { get; private set; }

        public void SetOrderNumber(int orderNumber)
        {
            OrderNumber = orderNumber;
        }

        public void SetName(string name)
        {
            Name = name;
        }

        public void SetQuestion(string question)
        {
            Question = question;
        }

        public void SetValues(decimal? value, decimal defaultValue, decimal? minValue, decimal? maxValue, int? decimalPlaces)
        {
            // A null value is skipped, but the default is always checked; for example min 5, value
            // null and default 3 throws here.
            if (minValue.HasValue && ((value.HasValue && value < minValue) || defaultValue < minValue))
                throw new ExpertEstimationException("Either the Define's Value or Default Value has been set to an amount less than the Minimum Value defined.");

            if (maxValue.HasValue && ((value.HasValue && value > maxValue) || defaultValue > maxValue))
                throw new ExpertEstimationException("Either the Define's Value or Default Value has been set to an amount greater than the Maximum Value defined.");

            Value = value;
            DefaultValue = defaultValue;

            // Bounds order is checked only after both value checks, so min 10, max 5 with default
            // 10 fails at the maximum check above instead; equal bounds such as 10 and 10 are
            // rejected here.
            if (minValue.HasValue && maxValue.HasValue && (minValue >= maxValue))
                throw new ExpertEstimationException("A Define's Minimum Value cannot be greater than or equal to the Maximum Value.");

            MinValue = minValue;
            MaxValue = maxValue;
            DecimalPlaces = decimalPlaces;
        }
    }

}
