/*
 * Joins the Name of each item in a sequence into one backslash-separated path. It reads the
 * sequence from its last item to its first. The conversion is one-way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    public class CodePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var items = value as IEnumerable<IHaveAName>;
            // Anything that is not a sequence of IHaveAName, and an empty sequence, yields null
            // rather than an empty string.
            if (items == null)
                return null;

            // Indexed access is needed for the backward loop. An existing IList is used as is, and
            // any other sequence is copied once.
            var array = items as IList<IHaveAName> ?? items.ToList();
            if (array.Count == 0)
                return null;

            var codePath = new StringBuilder();
            // Items {C, B, A} yield "A\B\C", because the last item comes first.
            for (var i = array.Count - 1; i >= 0; i--)
            {
                // The separator goes only between names, so there is no leading or trailing
                // backslash.
                if (codePath.Length > 0)
                    codePath.Append('\\');
                codePath.Append(array[i].Name);
            }

            return codePath.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
