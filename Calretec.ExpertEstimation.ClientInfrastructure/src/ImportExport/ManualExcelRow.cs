/*
 * Builds a single export row as a list of cells, each covering a 1-based span of columns from
 * StartColumn to EndColumn. A cursor holds the next free column. Every method either appends at
 * that cursor or pads with placeholder cells up to a target column, so cells stay in column order
 * with no gaps. Empty values and padding both use a zero-width space instead of empty text. The
 * builder methods return the same instance so that calls can be chained.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    [ManualExcelRow]
    public sealed class ManualExcelRow : IManualExcelRow
    {
        /// <summary>
        /// This is a zero-width space, stored wherever a cell would otherwise have no text.
        /// </summary>
        private const string PlaceholderCell = "\u200B";

        /// <summary>
        /// This is remembered only for FillToColumn. Cells added later with WithCell keep the style
        /// key passed to them.
        /// </summary>
        private string _styleKey;

        public IReadOnlyCollection<ExcelCell> Cells => _cells;

        public ManualExcelRow WithCell(object value, string styleKey = null)
        {
            AddCell(_nextColumn, 1, value, styleKey);
            return this;
        }

        public ManualExcelRow WithCellAt(int targetColumn, object value, string styleKey = null)
        {
            // A target to the left of the cursor throws, because cells can only be appended.
            if (targetColumn < _nextColumn)
                throw new System.InvalidOperationException();

            // For example, with the cursor at 2, WithCellAt(4, v) adds placeholders at 2 and 3,
            // then v at 4, and the cursor ends at 5. Padding cells take the same styleKey as the
            // value.
            while (_nextColumn < targetColumn)
                AddCell(_nextColumn, 1, PlaceholderCell, styleKey);

            AddCell(targetColumn, 1, value, styleKey);
            return this;
        }

        public ManualExcelRow WithSpan(int spanCount, object value, string styleKey = null)
        {
            if (spanCount < 1)
                throw new System.ArgumentOutOfRangeException();

            AddCell(_nextColumn, spanCount, value, styleKey);
            return this;
        }

        public ManualExcelRow WithSpanAt(int startColumn, int spanCount, object value, string styleKey = null)
        {
            if (spanCount < 1)
                throw new System.ArgumentOutOfRangeException();

            if (startColumn < _nextColumn)
                throw new System.InvalidOperationException();

            while (_nextColumn < startColumn)
                AddCell(_nextColumn, 1, PlaceholderCell, styleKey);

            AddCell(startColumn, spanCount, value, styleKey);
            return this;
        }

        public ManualExcelRow WithStyle(string styleKey)
        {
            _styleKey = styleKey;
            // A null or empty key leaves the existing cells unchanged, but it still replaces the
            // remembered key.
            if (!string.IsNullOrEmpty(styleKey))
            {
                foreach (var cell in Cells)
                {
                    cell.StyleKey = styleKey;
                }
            }
            return this;
        }

        public ManualExcelRow WithTitle(object value, int totalColumns, string styleKey = null)
        {
            return WithSpan(totalColumns, value, styleKey);
        }

        public ManualExcelRow FillToColumn(int totalColumns)
        {
            // Columns up to and including totalColumns are filled. For example, with the cursor at
            // 3 and totalColumns 5, cells go at 3, 4 and 5. Nothing is added if the cursor is
            // already past totalColumns.
            while (_nextColumn <= totalColumns)
            {
                WithCell(PlaceholderCell, _styleKey);
            }
            return this;
        }

        #region Private members

        private int _nextColumn = 1;
        private readonly List<ExcelCell> _cells = new();

        private void AddCell(int startColumn, int spanCount, object value, string styleKey)
        {
            // A null value or one whose text is empty becomes the placeholder.
            var text = value?.ToString();
            if (string.IsNullOrEmpty(text)) text = PlaceholderCell;
            _cells.Add(new ExcelCell
            {
                Text = text,
                StyleKey = styleKey,
                StartColumn = startColumn,
                EndColumn = startColumn + spanCount - 1
            });
            // For example, start 2 with span 3 covers columns 2 to 4 and moves the cursor to 5.
            _nextColumn = startColumn + spanCount;
        }

        #endregion
    }
}
