/*
 * A metric's calculation sheet, whose lines are read through Lines and changed only through
 * RemoveAllLines, InsertLine and RemoveLine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public interface IMetricCalculationSheetDomainModel
    {
        IEnumerable<IMetricCalculationSheetLineDomainModel> Lines { get; }

        void RemoveAllLines();

        /// <summary>
        /// The caller supplies the line id and line number, plus the text, formula, formatting
        /// flags and a nullable WPF Color highlight.
        /// </summary>
        void InsertLine(
            Guid lineId,
            int lineNumber,
            string description,
            string formula,
            bool isItalics,
            bool isBold,
            bool isUnderlined,
            Color? highlight);

        void RemoveLine(Guid id);
    }
}
