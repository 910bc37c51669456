/*
 * Detects local defines with Excel links by parsing each schedule item's Djc string with the
 * injected parser factory. The project needs the feature when any parsed row in any item has a
 * non-blank string in column index 17.
 */
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;

using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class LocalDefinesWithExcelLinksFeatureValidator : IValidateFeature
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public LocalDefinesWithExcelLinksFeatureValidator(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.ScheduleItems.Any(r => _arrayParser.Invoke(r.Djc).Parse().Any(ld => !string.IsNullOrWhiteSpace(ld.AsLocalDefineRow().LocalDefineExcelLink())));
        }

        public string ValidationMessage => "Local defines with Excel links";
    }

    public static class LocalDefineObjectExtensions
    {
        public static object[] AsLocalDefineRow(this object row)
        {
            return (object[])row;
        }

        public static string LocalDefineExcelLink(this object[] row)
        {
            // A row with fewer than eighteen columns throws IndexOutOfRangeException, which is not
            // caught here and reaches the caller.
            return (string)row[17];
        }
    }
}
