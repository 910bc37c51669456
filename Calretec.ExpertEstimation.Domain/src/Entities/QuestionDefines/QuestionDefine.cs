/*
 * Holds one named numeric question with an order position, a current value, a default, optional
 * minimum and maximum bounds and an optional decimal-place count. The JSON constructor passes the
 * numeric fields through SetValues, so the same bounds checks run on deserialization and on later
 * edits. Order number, name and question text are set without any checks.
 */
using ProtoBuf;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuestionDefines
{
    [ProtoContract(Surrogate = typeof(QuestionDefineSurrogate))]
    public class QuestionDefine : IQuestionDefine
    {
        /// <summary>
        /// Leaves every property at its type default and runs no bounds check.
        /// </summary>
        public QuestionDefine()
        {
        }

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
            // Lifted comparisons on decimal? are false when Value is null, so a null Value always
            // passes. For example, with min 5 and a null value, a default of 7 passes but a
            // default of 3 throws.
            if (minValue.HasValue && (value < minValue || defaultValue < minValue))
            {
                throw new ExpertEstimationException("Either the Define's Value or Default Value has been set to an amount less than the Minimum Value defined.");
            }

            // A null maxValue skips this check entirely, so only a bound that is present limits
            // the values.
            if (maxValue.HasValue && (value > maxValue || defaultValue > maxValue))
            {
                throw new ExpertEstimationException("Either the Define's Value or Default Value has been set to an amount greater than the Maximum Value defined.");
            }

            Value = value;
            DefaultValue = defaultValue;
            // Equal bounds are rejected too: min 10 and max 10 throw here, even though values of
            // 10 passed both checks above.
            if (minValue.HasValue && maxValue.HasValue && minValue >= maxValue)
            {
                throw new ExpertEstimationException("A Define's Minimum Value cannot be greater than or equal to the Maximum Value.");
            }

            MinValue = minValue;
            MaxValue = maxValue;
            // DecimalPlaces is stored as given; nothing here rounds Value or DefaultValue to it.
            DecimalPlaces = decimalPlaces;
        }
    }
}
