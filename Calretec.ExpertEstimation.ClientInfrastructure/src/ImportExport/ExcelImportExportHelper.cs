using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using FluentValidation.Results;
using ValidationResult = FluentValidation.Results.ValidationResult;
using OfficeOpenXml;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// The reflection and sheet-reading work shared by ExcelExporter and ExcelImporter. A row type's
    /// columns are its public properties in declaration order; those with [ExcelStyle] have a header
    /// (ExcelStyle.Header or the property name), written from column A in that order.
    /// </summary>
    public static class ExcelImportExportHelper
    {
        private const int HeaderSearchRows = 50;
        private const string DefaultSheetName = "Sheet1";

        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> Properties = new ConcurrentDictionary<Type, PropertyInfo[]>();
        private static readonly ConcurrentDictionary<Type, bool> ManualRowTypes = new ConcurrentDictionary<Type, bool>();
        private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> HeaderMaps = new ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>>();

        public static PropertyInfo[] GetCachedProperties(Type type) =>
            Properties.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .OrderBy(p => p.MetadataToken)
                .ToArray());

        /// <summary>
        /// Manual rows ([ManualExcelRow], e.g. titles and column widths) are laid out cell by cell
        /// and have no header.
        /// </summary>
        public static bool IsCachedManualRowType(Type type) =>
            ManualRowTypes.GetOrAdd(type, t => t.GetCustomAttribute<ManualExcelRowAttribute>() != null || typeof(IManualExcelRow).IsAssignableFrom(t));

        /// <summary>
        /// The header text of each column of TRow, in column order, with its property.
        /// </summary>
        public static Dictionary<string, PropertyInfo> GetCachedHeaderMap<TRow>() =>
            HeaderMaps.GetOrAdd(typeof(TRow), t =>
            {
                var map = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
                foreach (var property in GetCachedProperties(t).Where(p => p.GetCustomAttribute<ExcelStyleAttribute>() != null))
                {
                    map[property.GetCustomAttribute<ExcelStyleAttribute>().Header ?? property.Name] = property;
                }

                return map;
            });

        /// <summary>
        /// The first table row's type name without a trailing "Row" (e.g. ResourceCarbonProfileAssignment),
        /// or Sheet1 when there are only manual rows.
        /// </summary>
        public static string DetermineSheetName(IReadOnlyList<IExcelRow> rows)
        {
            var tableRow = rows.FirstOrDefault(r => r != null && !IsCachedManualRowType(r.GetType()));
            if (tableRow == null) return DefaultSheetName;
            var name = tableRow.GetType().Name;
            if (name.EndsWith("Row", StringComparison.Ordinal) && name.Length > 3) name = name.Substring(0, name.Length - 3);
            // Excel sheet names are at most 31 characters.
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }

        /// <summary>
        /// The number of columns the rows need and each column's width: widths given by a column
        /// width row win, else the widths of the first table row's type, else auto-fit.
        /// </summary>
        public static (int totalColumns, IReadOnlyList<ExcelColumnWidth> widths) CalculateColumnLayout(IReadOnlyList<IExcelRow> rows)
        {
            var totalColumns = 0;
            IReadOnlyList<ExcelColumnWidth> suggested = null;
            Type firstTableType = null;
            foreach (var row in rows.Where(r => r != null))
            {
                switch (row)
                {
                    case IExcelColumnWidthProvider provider:
                        suggested ??= provider.GetSuggestedColumnWidths();
                        totalColumns = Math.Max(totalColumns, suggested.Count);
                        break;
                    case IManualExcelRow manual:
                        totalColumns = Math.Max(totalColumns, manual.Cells.Select(c => c.EndColumn).DefaultIfEmpty(0).Max());
                        break;
                    default:
                        firstTableType ??= row.GetType();
                        totalColumns = Math.Max(totalColumns, GetCachedProperties(row.GetType()).Length);
                        break;
                }
            }

            suggested ??= firstTableType != null ? ExcelColumnWidths.FromDataType(firstTableType).GetSuggestedColumnWidths() : null;
            var widths = Enumerable.Range(0, totalColumns)
                .Select(i => suggested != null && i < suggested.Count ? suggested[i] : ExcelColumnWidth.AutoFit)
                .ToArray();
            return (totalColumns, widths);
        }

        /// <summary>
        /// Blank text, or the zero-width placeholder the exporter writes into empty cells.
        /// </summary>
        public static bool IsCellEmpty(string value) => string.IsNullOrWhiteSpace(value) || value.Trim('\u200B', ' ').Length == 0;

        /// <summary>
        /// The first of the top 50 rows whose cells hold every header (trimmed, ignoring case).
        /// </summary>
        public static bool TryFindHeaderRow(ExcelWorksheet sheet, Dictionary<string, PropertyInfo> headerMap, out int headerRow, out ValidationFailure error)
        {
            error = null;
            var lastRow = Math.Min(sheet.Dimension?.End.Row ?? 0, HeaderSearchRows);
            var lastColumn = sheet.Dimension?.End.Column ?? 0;
            for (var row = 1; row <= lastRow; row++)
            {
                var texts = new HashSet<string>(Enumerable.Range(1, lastColumn).Select(c => sheet.Cells[row, c].Text?.Trim() ?? string.Empty), StringComparer.OrdinalIgnoreCase);
                if (headerMap.Keys.All(texts.Contains))
                {
                    headerRow = row;
                    return true;
                }
            }

            headerRow = 0;
            error = new ValidationFailure("Header", $"No header row with the columns {string.Join(", ", headerMap.Keys)} was found in '{sheet.Name}'.");
            return false;
        }

        /// <summary>
        /// The header row must name the columns in order from column A.
        /// </summary>
        public static bool TryValidateHeaderRow(ExcelWorksheet sheet, int headerRow, Dictionary<string, PropertyInfo> headerMap, out List<ValidationFailure> errors)
        {
            errors = new List<ValidationFailure>();
            var column = 1;
            foreach (var header in headerMap.Keys)
            {
                var text = sheet.Cells[headerRow, column].Text?.Trim() ?? string.Empty;
                if (!string.Equals(text, header, StringComparison.OrdinalIgnoreCase))
                {
                    errors.Add(new ValidationFailure("Header", $"Column {column} should be '{header}' but is '{text}'."));
                }

                column++;
            }

            return errors.Count == 0;
        }

        /// <summary>
        /// The text of the row's cells under each header (columns from A, in header order).
        /// </summary>
        public static string[] GetRowValues(ExcelWorksheet sheet, int row, Dictionary<string, PropertyInfo> headerMap) =>
            Enumerable.Range(1, headerMap.Count).Select(c => sheet.Cells[row, c].Text ?? string.Empty).ToArray();

        /// <summary>
        /// Builds a TRow from the cell texts: each is converted to its property's type (current
        /// culture, then invariant); a cell that does not convert, or an empty [Required] cell, is
        /// a failure. The row is returned even when it has failures.
        /// </summary>
        public static bool TryMapRow<TRow>(string[] values, Dictionary<string, PropertyInfo> headerMap, out TRow row, out ValidationResult result)
            where TRow : class, new()
        {
            row = new TRow();
            var failures = new List<ValidationFailure>();
            var index = 0;
            foreach (var pair in headerMap)
            {
                var text = index < values.Length ? values[index] : null;
                index++;
                var property = pair.Value;
                if (IsCellEmpty(text))
                {
                    if (property.GetCustomAttribute<RequiredAttribute>() != null)
                        failures.Add(new ValidationFailure(property.Name, $"{pair.Key} is required."));
                    continue;
                }

                if (!property.CanWrite) continue;
                if (TryConvert(text.Trim(), property.PropertyType, out var value))
                    property.SetValue(row, value);
                else
                    failures.Add(new ValidationFailure(property.Name, $"'{text.Trim()}' is not a valid {pair.Key}."));
            }

            result = new ValidationResult(failures);
            return result.IsValid;
        }

        private static bool TryConvert(string text, Type type, out object value)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            value = null;
            try
            {
                if (target == typeof(string)) value = text;
                else if (target == typeof(Guid)) value = Guid.Parse(text);
                else if (target.IsEnum) value = Enum.Parse(target, text, true);
                else if (target == typeof(bool)) value = bool.Parse(text);
                else if (target == typeof(DateTime))
                    value = DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) ? d : DateTime.Parse(text, CultureInfo.InvariantCulture);
                else
                    value = TryChangeType(text, target, CultureInfo.CurrentCulture) ?? Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static object TryChangeType(string text, Type target, IFormatProvider culture)
        {
            try
            {
                return Convert.ChangeType(text, target, culture);
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
