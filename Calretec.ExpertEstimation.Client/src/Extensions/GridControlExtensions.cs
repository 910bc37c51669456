using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.Extensions
{
    public static class GridControlExtensions
    {
        /// <summary>
        /// The selected rows (the focused row on a grid without multiple selection) as the grid
        /// shows them: in the grid's row order, the display texts of the visible columns, tab
        /// separated, one line per row, under the clipboard's text formats. Callers add their own
        /// clipboard models to the same dictionary before it goes to the clipboard.
        /// </summary>
        public static Dictionary<string, object> GetSelectedContentsForClipboard(this GridControl grid)
        {
            var formats = new Dictionary<string, object>();
            if (grid == null)
            {
                return formats;
            }

            var columns = grid.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            var lines = new List<string>();
            foreach (var rowHandle in grid.GetSelectedRowHandles())
            {
                if (!grid.IsValidRowHandle(rowHandle))
                {
                    continue;
                }

                lines.Add(string.Join("\t", columns.Select(c => grid.GetCellDisplayText(rowHandle, c) ?? string.Empty)));
            }

            if (lines.Count == 0)
            {
                return formats;
            }

            var text = string.Join(Environment.NewLine, lines);
            formats[DataFormats.UnicodeText] = text;
            formats[DataFormats.Text] = text;
            return formats;
        }

        /// <summary>
        /// Adds one grid column per user column not yet in existingUserColumns and records each
        /// new column there, so later calls skip it. The cells are bound to the row's
        /// UserColumnValues entry of the user column.
        /// </summary>
        public static void GenerateUserColumns(this GridControl gridControl, IEnumerable<UserColumnModel> columns,
            IDictionary<Guid, GridColumn> existingUserColumns, Style styleToUse)
        {
            gridControl.Columns.BeginUpdate();
            try
            {
                foreach (var column in columns ?? Enumerable.Empty<UserColumnModel>())
                {
                    if (existingUserColumns.ContainsKey(column.Id))
                    {
                        continue;
                    }

                    var newColumn = new GridColumn
                    {
                        // The prefix keeps the name apart from the view's own column names.
                        Name = ("udc_" + column.Name).GenerateValidFrameworkElementName(),
                        Header = column.PropertiesPaneString,
                        Style = styleToUse,
                        EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { TextWrapping = TextWrapping.Wrap },
                        Tag = column.Id,
                        Width = 100,
                        FieldName = column.Name,
                        Binding = new Binding($"RowData.Row.UserColumnValues[{column.Id}]") { Mode = BindingMode.OneWay }
                    };

                    gridControl.Columns.Add(newColumn);
                    existingUserColumns[column.Id] = newColumn;
                }
            }
            finally
            {
                gridControl.Columns.EndUpdate();
            }
        }
    }
}
