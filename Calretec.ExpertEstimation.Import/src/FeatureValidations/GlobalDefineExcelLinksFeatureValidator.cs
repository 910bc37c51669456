/*
 * Detects global defines that carry Excel links. The injected factory builds a parser over the
 * project's GlobDef string, each parsed row is cast to an object array, and the project needs the
 * feature when any row's fifth column is a non-blank string.
 */
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;

using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class GlobalDefineExcelLinksFeatureValidator : IValidateFeature
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public GlobalDefineExcelLinksFeatureValidator(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return _arrayParser.Invoke(project.GlobalDefines.GlobDef).Parse().Any(gd => !string.IsNullOrWhiteSpace(gd.AsGlobalDefineRow().GlobalDefineExcelLink()));
        }

        public string ValidationMessage => "Global Defines with Excel Links";
    }

    public static class GlobalDefineObjectExtensions
    {
        public static object[] AsGlobalDefineRow(this object row)
        {
            return (object[])row;
        }

        public static string GlobalDefineExcelLink(this object[] row)
        {
            try
            {
                return (string)row[4];
            }
            catch (IndexOutOfRangeException)
            {
                // A row with fewer than five columns returns this non-blank text, so malformed
                // define data still counts as requiring the feature.
                return @"Invalid Global Define Data";
            }
        }
    }
}
