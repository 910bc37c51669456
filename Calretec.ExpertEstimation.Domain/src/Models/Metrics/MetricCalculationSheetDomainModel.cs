/*
 * Keeps the lines of a metric calculation sheet and enforces that line ids are unique across the
 * sheet and that line numbers are unique too. The constructor checks a whole array at once by
 * comparing counts with distinct counts. InsertLine checks the new id and number against each
 * existing line before it builds and appends a line model. Lines can be removed one at a time by
 * id or all together, and Lines exposes the backing list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public class MetricCalculationSheetDomainModel : IMetricCalculationSheetDomainModel
    {
        private readonly List<IMetricCalculationSheetLineDomainModel> _lines = new List<IMetricCalculationSheetLineDomainModel>();

        public MetricCalculationSheetDomainModel(IMetricCalculationSheetLineDomainModel[] lines)
        {
            // A null array leaves the sheet empty instead of throwing.
            if (lines == null) return;
            if (!LineIdsAreUnique(lines)) RaiseLineIdNotUniqueException();
            if (!LineNumbersAreUnique(lines)) RaiseLineNumberNotUniqueException();

            _lines.AddRange(lines);
        }

        public IEnumerable<IMetricCalculationSheetLineDomainModel> Lines => _lines;

        public void InsertLine(Guid lineId, int lineNumber, string description, string formula, bool isItalics,
            bool isBold,
            bool isUnderlined, Color? highlight)
        {
            // For each existing line the id is tested before the number, and the first clash found
            // throws before anything is added.
            foreach (var line in Lines)
            {
                if (line.Id == lineId) RaiseLineIdNotUniqueException();

                if (line.LineNumber == lineNumber) RaiseLineNumberNotUniqueException();
            }

            var lineToAdd = new MetricCalculationSheetLineDomainModel(lineId, lineNumber, description, formula,
                isItalics, isBold, isUnderlined, (SerializableColor)highlight);
            _lines.Add(lineToAdd);
        }

        public void RemoveAllLines()
        {
            _lines.Clear();
        }

        public void RemoveLine(Guid id)
        {
            var lineToRemove = _lines.FirstOrDefault(i => i.Id == id);
            // An unknown id throws ArgumentException instead of being ignored.
            if (lineToRemove == null)
                throw new ArgumentException(string.Format("Line with Id of {0} was not found.", id));

            _lines.Remove(lineToRemove);
        }


        private static bool LineIdsAreUnique(IMetricCalculationSheetLineDomainModel[] lines)
        {
            return IsUniqueAttribute(lines.Select(line => line.Id));
        }

        private static bool LineNumbersAreUnique(IMetricCalculationSheetLineDomainModel[] lines)
        {
            return IsUniqueAttribute(lines.Select(line => line.LineNumber));
        }

        private static bool IsUniqueAttribute<T>(IEnumerable<T> list)
        {
            var originalCount = list.Count();
            // Counts the sequence twice. For example, ids [a, b, a] give a count of 3 against 2
            // distinct, so the result is false. An empty sequence or one with a single item is
            // always unique.
            return originalCount <= 1 || originalCount == list.Distinct().Count();
        }

        private static void RaiseLineIdNotUniqueException()
        {
            throw new ArgumentException("line Ids must be unique");
        }

        private static void RaiseLineNumberNotUniqueException()
        {
            throw new ArgumentException("line numbers must be unique");
        }
    }
}
