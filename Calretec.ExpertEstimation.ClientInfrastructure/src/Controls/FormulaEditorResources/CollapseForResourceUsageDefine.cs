/*
 * WPF converter for one-way bindings. It returns Collapsed only when the value is a DefineType
 * equal to ResourceUsage, and Visible for any other DefineType, any other type or null.
 * ConvertBack always throws NotSupportedException, so the converter cannot serve a two-way
 * binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.FormulaEditorResources
{
    /// <summary>
    /// Hides fields when the bound value is DefineType.ResourceUsage.
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(Visibility))]
    public class CollapseForResourceUsageDefine : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DefineType && (DefineType)value == DefineType.ResourceUsage
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
