/*
 * Finds the first parsed row whose first column is exactly OVERALL and parses its third column as
 * an invariant-culture decimal into OverallMargin. OverallMargin stays zero when no such row
 * exists.
 */
using System;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ResourceTypeMarginParser : IResourceTypeMarginParser
    {
        private const int MajorSortCodeCol = 0;
        private const int MinorSortCodeCol = 1;
        private const int AppliedMarginColumn = 2;

        public ResourceTypeMarginParser(Func<string, IArrayParser> arrayParser, string input)
        {
            var overall = arrayParser(input).Parse().Cast<object[]>().FirstOrDefault(p => (string)p[MajorSortCodeCol] == "OVERALL");
            if (overall != null)
            {
                // Column 2 must hold a string, and non-numeric text makes decimal.Parse throw.
                OverallMargin = decimal.Parse((string)overall[AppliedMarginColumn], CultureInfo.InvariantCulture);
            }
        }

        public decimal OverallMargin { get; private set; }
    }
}
