/*
 * Turns a bound spreadsheet list and a cell identifier into the display text of a named cell,
 * using the user's resource explorer rate rounding. It returns an empty string when the inputs are
 * not usable, and a resource message when the spreadsheet or the name cannot be found.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Windows.Markup;
using Autofac;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    /// <summary>
    /// Converts a list of spreadsheets and a spreadsheet identifier into the formatted value of the referenced named cell
    /// </summary>
    public class SpreadsheetValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Read once per instance and returned both for a missing spreadsheet and for a missing
        /// named cell.
        /// </summary>
        private readonly string _linkMissing = Properties.Resources.NameReferencedDoesntExist;

        /// <summary>
        ///  Builds the formatted cell value for use with the imported spreadsheets formatting
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var provider = IoC.Container.Resolve<IUserSettingsProvider>();
            var rateDecimalPlaces = provider.GetSetting((UserSettingsModel s) => s.Options).DisplayRoundings.ResourceExplorerRate;
            // Builds a custom numeric format from the decimal-places setting. For example, 2
            // places gives "#,0.00", so a numeric value of 1234.5 displays as 1,234.50.
            var format = $"#,0.{new string('0', rateDecimalPlaces)}";

            // The expected order is spreadsheets first and identifier second, the reverse of
            // SpreadsheetValueExistVisibilityConverter.
            if (values.Length != 2 ||
                values[0] == DependencyProperty.UnsetValue ||
                values[1] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            var identifier = values[1] as ExcelCellIdentifier;
            var spreadsheets = values[0] as IEnumerable<ISpreadsheetWithNamedCells>;

            if (identifier == null || spreadsheets == null)
            {
                return string.Empty;
            }

            // The first spreadsheet whose Id equals the identifier's attachment id is used.
            var spreadsheet = spreadsheets.FirstOrDefault(i => i.Id == identifier.AttachmentId);
            if (spreadsheet == null)
            {
                return _linkMissing;
            }

            if (spreadsheet.NamedCells.TryGetValue(identifier.NameCell, out var content))
            {
                return content.ToString(format);
            }

            return _linkMissing;
        }

        /// <summary>
        /// The inverse action, not required
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
