using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    /// <summary>
    /// Converter to transform a list of ISearchArea objects into a list of objects and back.
    /// This is required because two-way binding on the ‘SelectedItems’ property of ‘TreeViewControl’ is not supported
    /// </summary>
    public class SearchAreaSelectedItemsConverter : MarkupExtension, IValueConverter 
    {
        /// <summary>
        /// Sets this class as the markup extensions static resource
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning this instance lets XAML use the converter inline as a markup extension
            // without declaring a resource.
            return this;
        }

        /// <summary>
        /// Returns a new list of objects containing all the search areas
        /// </summary>
        object IValueConverter.Convert(
            object value,
            Type targetType,
            object parameter, 
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The source must be exactly a List of ISearchArea; any other collection type throws
            // an invalid cast exception.
            var castValue = (List<ISearchArea>) value;
            // A new list is produced, so changes the control makes to it do not touch the source
            // list.
            return castValue.AsEnumerable<object>().ToList();
        }

        /// <summary>
        /// Converts the incoming object(s) into a list search area objects
        /// </summary>
        object IValueConverter.ConvertBack(
            object value, 
            Type targetType,
            object parameter, 
            System.Globalization.CultureInfo culture)
        {
            var areas = new List<ISearchArea>();
            // The incoming value must be a List of object; a null value gives an empty list rather
            // than null.
            var castValue = (List<object>)value;
            if (castValue == null)
            {
                return areas;
            }
            foreach (var o in castValue)
            {
                // Every selected item must implement ISearchArea or the cast throws.
                areas.Add((ISearchArea)o);
            }
            return areas;
        }
    }
}
