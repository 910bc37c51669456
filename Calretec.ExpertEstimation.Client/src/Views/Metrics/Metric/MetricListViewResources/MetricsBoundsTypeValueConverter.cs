/*
 * Multi-value converter for metric bounds that formats a decimal as a number or a percentage,
 * treating the rounding options as a minimum digit count rather than a fixed one. It accepts
 * exactly two bound values, the result type and then a decimal, and returns null when either has
 * the wrong type.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Views.Metrics.Metric.MetricListViewResources
{
    public class MetricsBoundsTypeValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Resolved once per converter instance from the user's options.
        /// </summary>
        private readonly DisplayRoundings _roundingSettings = IoC.Container.Resolve<IUserSettingsProvider>()
                                                                 .GetSetting(setting => setting.Options)
                                                                 .DisplayRoundings;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                throw new ArgumentException(
                    "Result type conversion requires exactly 2 parameters: ResultType and Result");
            }

            if (!(values[0] is MetricResultType))
            {
                return null;
            }

            if (!(values[1] is decimal))
            {
                return null;
            }

            return Format((MetricResultType) values[0], (decimal) values[1]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private object Format(MetricResultType resultType, decimal value)
        {
            // Whichever of Scale and the rounding setting is larger sets the digit count, so the
            // setting never lowers the digits below what Scale returns.
            var scale = value.Scale();
            switch (resultType)
            {
                case MetricResultType.Decimal:
                    // If Scale gives 4 and MetricTotal is 2, N4 is used; if Scale gives 0, N2 is
                    // used.
                    var numericScale = scale >= _roundingSettings.MetricTotal ? scale : _roundingSettings.MetricTotal;
                    return value.ToString($"N{numericScale}");

                case MetricResultType.Percentage:
                    var percentageScale = scale >= _roundingSettings.MetricPercentage
                        ? scale
                        : _roundingSettings.MetricPercentage;
                    // Unlike MetricResultTypeValueConverter, the input here is already in percent
                    // units, so it is divided by 100 before P multiplies it back: 12.5 with P2
                    // shows 12.50 and a percent sign.
                    return (value / 100).ToString($"P{percentageScale}");

                default:
                    throw new ArgumentException($"Unknown ResultType `{resultType}`");
            }
        }
    }
}
