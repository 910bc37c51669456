using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste
{
    /// <summary>
    /// One pasted cell of a multi-column paste: its text and the field name of the column it lies in.
    /// A row and a column share the same cell objects.
    /// </summary>
    public class CellPasteModel : PropertyChangedBase
    {
        public CellPasteModel(string columnName, string data)
        {
            ColumnName = columnName;
            Data = data;
        }

        public string ColumnName { get; set; }

        public string Data { get; set; }

        /// <summary>
        /// The column the cell lies in.
        /// </summary>
        public ColumnPasteModel Column { get; set; }
    }

    /// <summary>
    /// One pasted row: its cells, left to right, and whether the user keeps it in the paste.
    /// </summary>
    public class RowPasteModel : PropertyChangedBase
    {
        private bool _isSelected = true;

        public RowPasteModel()
        {
            Cells = new BindableCollection<CellPasteModel>();
        }

        public BindableCollection<CellPasteModel> Cells { get; }

        /// <summary>
        /// The row's number in the pasted data, from 1.
        /// </summary>
        public int RowNumber { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        /// <summary>
        /// The row's cell in the column mapped to the given field name, or null.
        /// </summary>
        public CellPasteModel FindCell(string columnName)
        {
            return Cells.FirstOrDefault(cell => string.Equals(cell.ColumnName, columnName, StringComparison.Ordinal));
        }
    }

    /// <summary>
    /// One pasted column: the field name it is mapped to and its cells, top to bottom.
    /// </summary>
    public class ColumnPasteModel : PropertyChangedBase
    {
        private string _fieldName;

        public ColumnPasteModel(string fieldName)
        {
            Cells = new BindableCollection<CellPasteModel>();
            FieldName = fieldName;
        }

        /// <summary>
        /// Mapping the column to another field renames its cells' column too, so rows find them by the new name.
        /// </summary>
        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                foreach (var cell in Cells)
                {
                    cell.ColumnName = value;
                }

                NotifyOfPropertyChange(() => FieldName);
            }
        }

        public BindableCollection<CellPasteModel> Cells { get; }

        /// <summary>
        /// The field enums the column can be mapped to.
        /// </summary>
        public IReadOnlyList<Type> FieldTypes { get; set; } = Array.Empty<Type>();

        /// <summary>
        /// The field the column is mapped to, with the default ([DefaultValue] of the field's enum
        /// member) a blank cell takes.
        /// </summary>
        public PasteFieldModel Field => new PasteFieldModel(FieldName, FieldTypes
            .Where(type => type != null && type.IsEnum)
            .Select(type => type.GetField(FieldName ?? string.Empty, BindingFlags.Public | BindingFlags.Static))
            .Where(member => member != null)
            .Select(member => member.GetCustomAttribute<DefaultValueAttribute>()?.Value)
            .FirstOrDefault(value => value != null));
    }

    /// <summary>
    /// A field a pasted column is mapped to.
    /// </summary>
    public class PasteFieldModel
    {
        public PasteFieldModel(string name, object defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
        }

        public string Name { get; }

        /// <summary>
        /// The value a blank cell of the field takes; null when the field has none.
        /// </summary>
        public object DefaultValue { get; }
    }
}
