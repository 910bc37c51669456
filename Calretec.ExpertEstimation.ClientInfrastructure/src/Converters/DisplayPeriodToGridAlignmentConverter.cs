/*
 * Chooses the chart's date-time grid alignment from the cash flow display period. A null value
 * falls back to DefaultDisplay, and the mapping is one-way.
 */
using DevExpress.Xpf.Charts;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    [ValueConversion(typeof(CashFlowDisplayPeriod), typeof(DateTimeGridAlignment))]
    public class DisplayPeriodToGridAlignmentConverter : IValueConverter
    {
        /// <summary>
        /// Used only when the bound value is null. Unmatched period values take the switch default,
        /// which is Week, instead.
        /// </summary>
        private DateTimeGridAlignment _defaultDisplay = DateTimeGridAlignment.Day;

        public DateTimeGridAlignment DefaultDisplay
        {
            get { return _defaultDisplay; }
            set { _defaultDisplay = value; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DefaultDisplay;

            // A non-null value must be a CashFlowDisplayPeriod for this cast to succeed.
            switch((CashFlowDisplayPeriod)value)
            {
                // Weekly periods align the grid to days, and monthly periods align it to months.
                case CashFlowDisplayPeriod.Weeks:
                    return DateTimeGridAlignment.Day;
                case CashFlowDisplayPeriod.Months:
                    return DateTimeGridAlignment.Month;
                case CashFlowDisplayPeriod.Quarterly:
                // Quarterly and Bianually both share the quarter alignment.
                case CashFlowDisplayPeriod.Bianually:
                    return DateTimeGridAlignment.Quarter;
                case CashFlowDisplayPeriod.Yearly:
                    return DateTimeGridAlignment.Year;
                default: //Daily, none selected
                    return DateTimeGridAlignment.Week;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The alignment is display-only, so there is nothing to convert back.
            throw new NotSupportedException();
        }
    }
}
