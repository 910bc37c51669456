using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste
{
    /// <summary>
    /// Pasted rows and columns whose columns the user maps to fields before they are pasted. A row
    /// and a column share their cell objects. A column mapped to no field is named None.
    /// </summary>
    public class MulticolumnPasteModel : PropertyChangedBase
    {
        public const string NoneFieldName = "None";

        public delegate MulticolumnPasteModel Factory();

        public BindableCollection<RowPasteModel> Rows { get; } = new BindableCollection<RowPasteModel>();

        public List<ColumnPasteModel> Columns { get; } = new List<ColumnPasteModel>();

        /// <summary>
        /// At least one column is mapped, no field takes two columns and at least one row is kept.
        /// </summary>
        public virtual bool IsValid =>
            Columns.Any(IsMapped) &&
            Columns.Where(IsMapped).GroupBy(c => c.FieldName).All(g => g.Count() == 1) &&
            Rows.Any(r => r.IsSelected);

        public static bool IsMapped(ColumnPasteModel column) =>
            !string.IsNullOrEmpty(column.FieldName) && column.FieldName != NoneFieldName;

        /// <summary>
        /// The names of the fields the columns can be mapped to (None first): the members of the
        /// field enums, less those marked as not used.
        /// </summary>
        public virtual IReadOnlyList<string> GetAvailableFieldNames(IEnumerable<Type> fieldTypes)
        {
            var names = new List<string> { NoneFieldName };
            foreach (var fieldType in fieldTypes.Where(t => t != null && t.IsEnum))
            {
                names.AddRange(fieldType.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.GetCustomAttribute<Calretec.ExpertEstimation.Attributes.EnumValueNotUsedAttribute>() == null)
                    .Select(f => f.Name)
                    .Where(n => !names.Contains(n)));
            }

            return names;
        }

        /// <summary>
        /// Loads the pasted cells. When the first row names fields (by name or description), it is
        /// taken as the header row: its columns are mapped to those fields and it is not pasted.
        /// </summary>
        public void Load(string[][] cellsByRow, IEnumerable<Type> fieldTypes)
        {
            var rows = cellsByRow ?? Array.Empty<string[]>();
            var fieldNames = GetAvailableFieldNames(fieldTypes ?? Enumerable.Empty<Type>());
            var columnCount = rows.Length == 0 ? 0 : rows.Max(r => r?.Length ?? 0);

            var headerFields = rows.Length == 0
                ? new string[columnCount]
                : Enumerable.Range(0, columnCount).Select(i => FindField(rows[0].ElementAtOrDefault(i), fieldNames, fieldTypes)).ToArray();
            var hasHeaderRow = headerFields.Any(f => f != null);

            Rows.Clear();
            Columns.Clear();
            for (var columnIndex = 0; columnIndex < columnCount; columnIndex++)
            {
                Columns.Add(new ColumnPasteModel(headerFields[columnIndex] ?? NoneFieldName) { FieldTypes = (fieldTypes ?? Enumerable.Empty<Type>()).ToArray() });
            }

            var rowNumber = 0;
            foreach (var cells in rows.Skip(hasHeaderRow ? 1 : 0))
            {
                var row = new RowPasteModel { RowNumber = ++rowNumber };
                for (var columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    var cell = new CellPasteModel(Columns[columnIndex].FieldName, cells?.ElementAtOrDefault(columnIndex) ?? string.Empty) { Column = Columns[columnIndex] };
                    row.Cells.Add(cell);
                    Columns[columnIndex].Cells.Add(cell);
                }

                Rows.Add(row);
            }

            NotifyOfPropertyChange(nameof(IsValid));
        }

        private static string FindField(string header, IReadOnlyList<string> fieldNames, IEnumerable<Type> fieldTypes)
        {
            if (string.IsNullOrWhiteSpace(header))
            {
                return null;
            }

            var text = header.Trim();
            var byName = fieldNames.FirstOrDefault(n => n != NoneFieldName && string.Equals(n, text, StringComparison.CurrentCultureIgnoreCase));
            if (byName != null)
            {
                return byName;
            }

            return (fieldTypes ?? Enumerable.Empty<Type>())
                .Where(t => t != null && t.IsEnum)
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Where(f => fieldNames.Contains(f.Name))
                .FirstOrDefault(f => string.Equals(f.GetCustomAttribute<DescriptionAttribute>()?.Description, text, StringComparison.CurrentCultureIgnoreCase))
                ?.Name;
        }
    }
}
