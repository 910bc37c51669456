/*
 * Holds one question answer with its default and optional bounds, plus two callback lists that the
 * owning tab fills to write a changed decision or value back into outside storage. Setting
 * Decision or Value raises a change and then runs every callback in the matching list in the order
 * they were added. Choosing Reset also sets Value to the default, so the value callbacks run after
 * the decision ones. New values are rounded before they are compared, so an edit that rounds to
 * the stored value changes nothing.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// One row of the schedule question defines tab: a pasted schedule item's answer to a question,
    /// which the user may keep, edit within the question's bounds, or reset to the default.
    /// </summary>
    public class CostScheduleQuestionDefineResolution : PropertyChangedBase
    {
        private QuestionDefineResolutionDecision _decision;
        private decimal _value;

        public CostScheduleQuestionDefineResolution(int lineNumber, string description, QuestionDefineResolutionDecision decision,
            string question, decimal value, decimal defaultValue, decimal? minValue, decimal? maxValue, int? decimalPlaces,
            IClientEventBroker eventBroker)
        {
            LineNumber = lineNumber;
            Description = description;
            _decision = decision;
            Question = question;
            // The starting value is stored as given, without rounding or a bounds check; e.g.
            // 1.2345 with 2 decimal places stays 1.2345 until Value is set.
            _value = value;
            DefaultValue = defaultValue;
            MinValue = minValue;
            MaxValue = maxValue;
            DecimalPlaces = decimalPlaces;
            EventBroker = eventBroker;
            ApplyDecisionChanges = new List<Action<QuestionDefineResolutionDecision>>();
            ApplyValueChanges = new List<Action<decimal?>>();
        }

        protected IClientEventBroker EventBroker { get; }

        public int LineNumber { get; }
        public string Description { get; }
        public string Question { get; }
        public decimal DefaultValue { get; }
        public decimal? MinValue { get; }
        public decimal? MaxValue { get; }
        public int? DecimalPlaces { get; }

        public List<Action<QuestionDefineResolutionDecision>> ApplyDecisionChanges { get; }
        public List<Action<decimal?>> ApplyValueChanges { get; }

        public QuestionDefineResolutionDecision Decision
        {
            get => _decision;
            set
            {
                if (_decision == value)
                {
                    // An unchanged decision raises no notification and runs no callbacks.
                    return;
                }

                _decision = value;
                NotifyOfPropertyChange(() => Decision);
                ApplyDecisionChanges.ForEach(apply => apply(value));

                if (value == QuestionDefineResolutionDecision.Reset)
                {
                    // Goes through the Value setter, so rounding and value callbacks apply; e.g.
                    // DefaultValue 5 and Value 7: decision callbacks get Reset, then value
                    // callbacks get 5. If the value already equals the default, no value callbacks
                    // run.
                    Value = DefaultValue;
                }
            }
        }

        /// <summary>
        /// Rounded to the question's decimal places when it has them.
        /// </summary>
        public decimal Value
        {
            get => _value;
            set
            {
                // Math.Round on a decimal rounds halves to even by default, e.g. 2.345 to 2 places
                // gives 2.34 and 2.355 gives 2.36.
                var rounded = DecimalPlaces.HasValue ? Math.Round(value, DecimalPlaces.Value) : value;
                if (_value == rounded)
                {
                    return;
                }

                _value = rounded;
                NotifyOfPropertyChange(() => Value);
                // Callbacks receive the rounded value, not the one passed in.
                ApplyValueChanges.ForEach(apply => apply(rounded));
            }
        }

        /// <summary>
        /// The answer lies within the question's minimum and maximum, where those are set.
        /// </summary>
        public bool IsValid()
        {
            // Out-of-range values are still stored and only reported here; e.g. MinValue 1,
            // MaxValue 10 and Value 0.5 gives false, while with neither bound set any value
            // passes.
            return (!MinValue.HasValue || Value >= MinValue.Value) && (!MaxValue.HasValue || Value <= MaxValue.Value);
        }
    }
}
