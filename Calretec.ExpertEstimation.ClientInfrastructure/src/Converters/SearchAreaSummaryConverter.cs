using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{  
    /// <summary>
    /// Single to multiple value converter for the search area summary.
    /// </summary>
    public class SearchAreaSummaryConverter : IMultiValueConverter
    {
        /// <summary>
        /// Counts the number of search areas selected, and produces text for the summary label accordingly
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length != 1)
            {
                // With a missing or wrong number of values the input array itself is returned
                // unchanged.
                return values;
            }
            var searchAreas = values[0] as IEnumerable<IAmCheckable>;

            if (searchAreas == null || searchAreas.None())
            {
                return "no areas in list";
            }

            if (searchAreas.None(i => i.IsChecked))
            {
                return "no areas selected";
            }
            // The third argument adds the plural suffix from the total count, for example 2
            // checked of 5 gives "2 of 5 areas selected" and 1 of 1 gives "1 of 1 area selected".
            return string.Format(
                "{0} of {1} area{2} selected", 
                searchAreas.Count(i => i.IsChecked), 
                searchAreas.Count(), 
                searchAreas.Count().Pluralize("", "s"));
        }
        
        /// <summary>
        /// The inverse action, not required
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object [] {};
        }      
    }
}
