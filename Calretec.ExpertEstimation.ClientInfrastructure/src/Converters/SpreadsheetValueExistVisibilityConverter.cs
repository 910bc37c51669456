/*
 * Decides whether an element bound to a spreadsheet cell reference is shown. It returns Visible
 * only when both inputs are usable and the referenced spreadsheet or named cell cannot be found,
 * and Collapsed otherwise.
 */
using System;
using System.Linq;
using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    /// <summary>
    /// Converts a list of spreadsheets and a spreadsheet identifier into the visibility control value
    /// </summary>
    [ValueConversion(typeof(Object), typeof(Visibility))]
    public class SpreadsheetValueExistVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        ///  Returns visible when the referenced spreadsheet or named cell is missing, otherwise collapsed
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var visibilityType = Visibility.Collapsed;

            // The target type is checked before the inputs, so binding to anything other than
            // Visibility throws even while the values are unset.
            if (targetType != typeof(Visibility))
            {
                throw new InvalidOperationException("The target must be Visibility");
            }

            // Unset, missing or wrong-typed inputs leave the element collapsed rather than
            // reporting a missing reference.
            if (values.Length != 2 ||
                values[0] == DependencyProperty.UnsetValue ||
                values[1] == DependencyProperty.UnsetValue)
            {
                return visibilityType;
            }

            // Here the identifier comes first and the spreadsheets second, the opposite of
            // SpreadsheetValueConverter's order.
            var identifier = values[0] as ExcelCellIdentifier;
            var spreadsheets = values[1] as IEnumerable<ISpreadsheetWithNamedCells>;

            if (identifier == null || spreadsheets == null)
            {
                return visibilityType;
            }

            var spreadsheet = spreadsheets.FirstOrDefault(i => i.Id == identifier.AttachmentId);
            if (spreadsheet == null)
            {
                return Visibility.Visible; 
            }

            // Uses the same lookup as SpreadsheetValueConverter. A found spreadsheet that holds
            // the named cell gives Collapsed; a found spreadsheet whose NamedCells lacks that name
            // gives Visible.
            return spreadsheet.NamedCells.ContainsKey(identifier.NameCell) ? visibilityType : Visibility.Visible;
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
