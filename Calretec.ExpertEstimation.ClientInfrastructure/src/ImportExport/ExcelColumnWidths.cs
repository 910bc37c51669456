using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// One width‑hint per (logical) Excel column. Use it to
    /// <list type="bullet">
    /// <item><description>emit <c>&lt;col min="2" max="2" width="18" customWidth="1"/&gt;</c> etc.</description></item>
    /// <item><description>tell Excel to <c>best‑fit</c> (width = <see cref="ExcelColumnWidth.AutoFit"/>).</description></item>
    /// </list>
    /// </summary>
    [ManualExcelRow]
    public sealed class ExcelColumnWidths : IExcelRow, IExcelColumnWidthProvider
    {
        private readonly IReadOnlyList<ExcelColumnWidth> _widths;

        // ---- ctor variants --------------------------------------------------
        private ExcelColumnWidths(IReadOnlyList<ExcelColumnWidth> widths)
        {
            // Reached through the public params constructor, so a null array throws here, before
            // the checks below run.
            _widths = widths ?? throw new ArgumentNullException(nameof(widths));
        }

        /// <param name="widths">One entry for each column (left‑to‑right), max length = last column.</param>
        public ExcelColumnWidths(params ExcelColumnWidth[] widths)
            : this((IReadOnlyList<ExcelColumnWidth>)widths)
        {
            if (widths == null) throw new ArgumentNullException(nameof(widths));
            if (widths.Length == 0) throw new ArgumentException("Provide at least one column width.", nameof(widths));
        }

        // ---- IExcelColumnWidthProvider -------------------------------------
        public IReadOnlyList<ExcelColumnWidth> GetSuggestedColumnWidths() => _widths;

        // ---- Factory helpers ------------------------------------------------

        /// <summary>Let Excel auto‑fit *every* column (huge but quick).</summary>
        public static ExcelColumnWidths AutoFitAll(int columnCount = 26) =>
            new ExcelColumnWidths(Enumerable.Repeat(ExcelColumnWidth.AutoFit, columnCount).ToArray());
        
        /// <summary>
        /// Create <see cref="ExcelColumnWidths"/> from the public properties of <typeparamref name="T"/>.
        /// If a property has <c>ExcelStyle(Width = x)</c>, that calvetro width (x > 0) is used;
        /// otherwise it falls back to <see cref="ExcelColumnWidth.AutoFit"/>, so the
        /// resulting array is **always aligned with the column count.**
        /// </summary>
        public static ExcelColumnWidths FromDataType<T>() => FromDataType(typeof(T));
        /// <summary>
        /// Runtime‑type overload that mirrors the generic version;
        /// one column per public instance property, in declaration order.
        /// </summary>
        public static ExcelColumnWidths FromDataType(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));

            /* Get *all* public instance properties in a stable order           */
            var props = ExcelImportExportHelper
                .GetCachedProperties(type);      // fewer reflections, thread‑safe

            /* Build width list: fixed when [ExcelStyle(Width)] present,
               otherwise AutoFit so indices are preserved                      */
            var widths = props
                .Select(p =>
                {
                    var style = p.GetCustomAttribute<Attributes.ExcelStyleAttribute>();
                    // A null attribute or a width of 0 or less gives AutoFit, so every property
                    // still occupies exactly one slot.
                    return style?.Width > 0
                        ? ExcelColumnWidth.Of(style.Width)
                        : ExcelColumnWidth.AutoFit;
                })
                .ToArray();

            // A type with no public properties yields an empty array, which makes the constructor
            // throw.
            return new ExcelColumnWidths(widths);
        }

        /// <summary>Create from explicit numbers: <c>FromWidths(14, 22, 10, –1, …)</c>.</summary>
        public static ExcelColumnWidths FromWidths(params double[] widths)
        {
            if (widths == null) throw new ArgumentNullException(nameof(widths));
            if (widths.Length == 0) throw new ArgumentException("At least one width must be provided.", nameof(widths));

            var convInfos = new ExcelColumnWidth[widths.Length];
            for (int i = 0; i < widths.Length; i++)
            {
                var w = widths[i];
                // Zero, negative or NaN widths become AutoFit. For example, FromWidths(14, -1)
                // gives a 14-character first column and an auto-fit second column. Infinity is
                // passed through unchanged.
                convInfos[i] = w <= 0 || double.IsNaN(w)
                    ? ExcelColumnWidth.AutoFit
                    : ExcelColumnWidth.Of(w);
            }
            return new ExcelColumnWidths(convInfos);
        }
    }
}
