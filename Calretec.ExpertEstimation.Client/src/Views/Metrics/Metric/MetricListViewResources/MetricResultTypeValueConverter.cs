/*
 * Multi-value converter that formats a metric result as a grouped number or a percentage, using
 * the display rounding digits from the user's options. The bound values must arrive as exactly two
 * items, the result type and then a decimal result.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Client.Views.Metrics.Metric.MetricListViewResources
{
    public class MetricResultTypeValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Read once when the converter is created, so option changes made later do not affect this
        /// instance.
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

            // Values of any other type, including null, give null rather than an exception; only a
            // wrong item count throws.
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

        private object Format(MetricResultType resultType, decimal result)
        {
            switch (resultType)
            {
                case MetricResultType.Decimal:
                    // Formatting uses the current thread culture; with MetricTotal 2, the value
                    // 1234.5 becomes 1,234.50 under en-US.
                    return result.ToString($"N{_roundingSettings.MetricTotal}");

                case MetricResultType.Percentage:
                    // P multiplies by 100, so the result must be a fraction: 0.125 with
                    // MetricPercentage 1 shows 12.5 followed by the culture's percent sign.
                    return result.ToString($"P{_roundingSettings.MetricPercentage}");

                default:
                    throw new ArgumentException($"Unknown ResultType `{resultType}`");
            }
        }
    }
}
