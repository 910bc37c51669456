using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.Extensions
{
    /// <summary>
    /// Columns the grid views add, change and remove at run time: user-defined columns, unit
    /// quantity/rate and carbon factor summary columns, and their total summaries.
    /// </summary>
    public static class GridControlColumnExtensions
    {
        /// <summary>
        /// The selected rows under the clipboard's text formats, group rows included (the grid's
        /// rows carry their group values in their own cells).
        /// </summary>
        public static Dictionary<string, object> GetSelectedContentsForClipboardIncludingGroups(this GridControl grid)
        {
            return grid.GetSelectedContentsForClipboard();
        }

        /// <summary>
        /// Adds a total (sum) of the column to the grid's footer, shown with the format, unless the
        /// column already has one.
        /// </summary>
        public static void AddCustomSummaryColumnToGrid(this GridControl grid, GridColumn column, string displayFormat)
        {
            if (grid.TotalSummary.Any(s => s.FieldName == column.FieldName))
            {
                return;
            }

            grid.TotalSummary.Add(new GridSummaryItem { FieldName = column.FieldName, SummaryType = SummaryItemType.Sum, DisplayFormat = displayFormat });
        }

        public static void RemoveUserColumns(this GridControl grid, IEnumerable<UserColumnModel> columns, IDictionary<Guid, GridColumn> existingUserColumns)
        {
            foreach (var column in columns ?? Enumerable.Empty<UserColumnModel>())
            {
                if (!existingUserColumns.TryGetValue(column.Id, out var gridColumn))
                {
                    continue;
                }

                grid.Columns.Remove(gridColumn);
                existingUserColumns.Remove(column.Id);
            }
        }

        /// <summary>
        /// Renames the grid columns of user columns that are shown; others are left to
        /// GenerateUserColumns.
        /// </summary>
        public static void UpdateUserColumns(this GridControl grid, IEnumerable<UserColumnModel> columns, IDictionary<Guid, GridColumn> existingUserColumns)
        {
            foreach (var column in columns ?? Enumerable.Empty<UserColumnModel>())
            {
                if (!existingUserColumns.TryGetValue(column.Id, out var gridColumn))
                {
                    continue;
                }

                gridColumn.Header = column.PropertiesPaneString;
                gridColumn.FieldName = column.Name;
            }
        }

        /// <summary>
        /// After a layout restore, places the visible user columns (in their current order) after
        /// the view's own visible columns.
        /// </summary>
        public static void ResetUserDefinedColumnIndexes(this GridControl grid, IDictionary<Guid, GridColumn> existingUserColumns)
        {
            var userColumns = new HashSet<GridColumn>(existingUserColumns.Values);
            var nextIndex = grid.Columns.Where(c => c.Visible && !userColumns.Contains(c))
                                .Select(c => c.VisibleIndex + 1)
                                .DefaultIfEmpty(0)
                                .Max();

            foreach (var column in userColumns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToArray())
            {
                column.VisibleIndex = nextIndex++;
            }
        }

        /// <summary>
        /// Shows (checked) or removes the column of a unit's quantity, or of its rate, read from
        /// the row's UnitQuantities or UnitRates by unit; quantity columns get a footer total.
        /// </summary>
        public static void ToggleUnitSummaryColumn(this GridControl grid, string unit, bool isRate, bool isChecked, Style style)
        {
            var existing = grid.Columns.FirstOrDefault(c => c.Tag is UnitRibbonActionData data && data.Unit == unit && data.IsRate == isRate);
            var property = isRate ? "UnitRates" : "UnitQuantities";
            var fieldName = property + "_" + unit;

            if (!isChecked)
            {
                RemoveSummaryColumn(grid, existing);
                return;
            }

            if (existing != null)
            {
                return;
            }

            var column = new GridColumn
            {
                FieldName = fieldName,
                Header = isRate ? unit + " Rate" : unit,
                Tag = new UnitRibbonActionData(unit, isRate),
                Style = style,
                ReadOnly = true,
                Binding = new Binding($"RowData.Row.{property}[{unit}]") { Mode = BindingMode.OneWay }
            };
            grid.Columns.Add(column);

            if (!isRate)
            {
                grid.AddCustomSummaryColumnToGrid(column, "{0:N3}");
            }
        }

        /// <summary>
        /// Shows (checked) or removes the column of a carbon factor, read from the row's
        /// dictionary of factor values by factor id (CarbonFactorUsage unless another property is
        /// named); with addSummary the column gets a footer total.
        /// </summary>
        public static void ToggleFactorSummaryColumn(this GridControl grid, CarbonFactorDataModel factor, bool isChecked, Style style, string factorValuesProperty, bool addSummary)
        {
            var existing = grid.Columns.FirstOrDefault(c => c.Tag is Guid id && id == factor.Id);

            if (!isChecked)
            {
                RemoveSummaryColumn(grid, existing);
                return;
            }

            if (existing != null)
            {
                return;
            }

            var property = factorValuesProperty ?? "CarbonFactorUsage";
            var column = new GridColumn
            {
                FieldName = "Factor_" + factor.Id.ToString("N"),
                Header = string.IsNullOrEmpty(factor.Unit) ? factor.Name : $"{factor.Name} ({factor.Unit})",
                Tag = factor.Id,
                Style = style,
                ReadOnly = true,
                Binding = new Binding($"RowData.Row.{property}[{factor.Id}]") { Mode = BindingMode.OneWay }
            };
            grid.Columns.Add(column);

            if (addSummary)
            {
                grid.AddCustomSummaryColumnToGrid(column, "{0:N3}");
            }
        }

        /// <summary>
        /// The factor column read from the row's CarbonFactorUsage.
        /// </summary>
        public static void ToggleFactorSummaryColumn(this GridControl grid, CarbonFactorDataModel factor, bool isChecked, Style style, bool addSummary)
        {
            grid.ToggleFactorSummaryColumn(factor, isChecked, style, null, addSummary);
        }

        private static void RemoveSummaryColumn(GridControl grid, GridColumn column)
        {
            if (column == null)
            {
                return;
            }

            foreach (var summary in grid.TotalSummary.Where(s => s.FieldName == column.FieldName).ToArray())
            {
                grid.TotalSummary.Remove(summary);
            }

            grid.Columns.Remove(column);
        }
    }
}
