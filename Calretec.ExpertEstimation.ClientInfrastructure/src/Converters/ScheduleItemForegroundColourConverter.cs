/*
 * Picks the foreground brush for a cost schedule item from five bound values, in the fixed order
 * IsQuoted, IsStandard, Mode, ItemState, ItemType. Convert checks the value count, unset values
 * and the formatting model. DetermineColour then applies a priority chain and passes the remaining
 * items on to ContributingColour or RateOnlyColour, which choose by item state. Every colour is
 * read from the FormattingModel on each call, so the current model is always used.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Autofac;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Formatting;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    /// <summary>
    /// Converts an array of values to the associated foreground color.
    /// </summary>
    public sealed class ScheduleItemForegroundColourConverter : IMultiValueConverter
    {
        /// <summary>
        /// Resolved once for each converter instance from the container; Convert still guards
        /// against a null provider or a null FormattingModel.
        /// </summary>
        private readonly IFormattingProvider _formattingProvider = IoC.Container.Resolve<IFormattingProvider>();

        /// <summary>
        /// Static, so it is built once for all instances, from the default colour attribute on the
        /// finished-state foreground element. It is returned whenever the real colour cannot be
        /// worked out yet.
        /// </summary>
        private static readonly SolidColorBrush _fallbackValue = EnumExtensions
            .GetAttribute<FormattingElementDefaultColourAttribute>(
                FormattingElement.CostScheduleStateFinishedForeground).DefaultColour.ToSolidColorBrush();

        /// <summary>
        /// Performs the conversion
        /// </summary>
        public object Convert(
            object[] values,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // The positional casts below depend on exactly five values, so any other count throws
            // rather than guessing.
            if (values.Length != 5)
            {
                throw new ArgumentException("Exactly 5 parameters required: IsQuoted, IsStandard, Mode, ItemState, ItemType");
            }

            // WPF passes DependencyProperty.UnsetValue while a binding has not produced a value
            // yet. The casts below would reject it, so the fallback brush is shown instead.
            if (values.Any(value => value == DependencyProperty.UnsetValue))
            {
                return _fallbackValue;
            }

            if (_formattingProvider?.FormattingModel == null)
            {
                return _fallbackValue;
            }

            var colour = DetermineColour(
                (bool)values[0],
                (bool)values[1],
                (CostScheduleItemMode)values[2],
                (CostScheduleItemState)values[3],
                (CostScheduleItemType)values[4]);

            // The formatting properties are nullable colours; a missing one yields a null brush,
            // not the fallback.
            return colour == null ? null : colour.Value.ToSolidColorBrush();
        }

        /// <summary>
        /// Inverse conversion, not implemented.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Given a series of quote item properties, determines what colour to present the item in.
        /// </summary>
        private Color? DetermineColour(
            bool isQuoted,
            bool isStandard,
            CostScheduleItemMode mode,
            CostScheduleItemState state,
            CostScheduleItemType type)
        {
            var formattingElements = _formattingProvider.FormattingModel;

            // Checks run in priority order and the first match wins. For example, Mode Provisional
            // with isQuoted true still returns CostScheduleProvisionalItemForeground.
            if (mode == CostScheduleItemMode.Provisional)
            {
                return formattingElements.CostScheduleProvisionalItemForeground;
            }

            if (isQuoted)
            {
                return formattingElements.CostScheduleStateIsQuotedForeground;
            }

            if (!isStandard)
            {
                return formattingElements.CostScheduleStandardItemForeground;
            }

            // Only non-provisional, non-quoted items with isStandard true reach this point.
            // Contributing uses the state colours and every other type uses the rate-only colours;
            // for example, Contributing with state Check gives CostScheduleStateCheckForeground.
            return type == CostScheduleItemType.Contributing
                ? ContributingColour(state, formattingElements)
                : RateOnlyColour(state, formattingElements);
        }

        /// <summary>
        /// Gets the correct colour value from the Formatting Element object
        /// </summary>
        private Color? ContributingColour(
            CostScheduleItemState state,
            FormattingModel formattingElements)
        {
            switch (state)
            {
                case CostScheduleItemState.Unfinished:
                    return formattingElements.CostScheduleStateUnfinishedForeground;
                case CostScheduleItemState.Finished:
                    return formattingElements.CostScheduleStateFinishedForeground;
                case CostScheduleItemState.Check:
                    return formattingElements.CostScheduleStateCheckForeground;
                default:
                    // A state outside the three handled values throws out through Convert.
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }

        /// <summary>
        /// Gets the correct colour value (for rate only) from the Formatting Element object
        /// </summary>
        private Color? RateOnlyColour(
            CostScheduleItemState state,
            FormattingModel formattingElements)
        {
            // Same three states as ContributingColour, mapped to the rate-only colour properties;
            // any other state throws.
            switch (state)
            {
                case CostScheduleItemState.Unfinished:
                    return formattingElements.UnfinishedRateOnlyForeground;
                case CostScheduleItemState.Finished:
                    return formattingElements.FinishedRateOnlyForeground;
                case CostScheduleItemState.Check:
                    return formattingElements.CheckRateOnlyForeground;
                default:
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }
    }
} 
