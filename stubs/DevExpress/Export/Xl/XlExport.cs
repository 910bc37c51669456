// Stands in for DevExpress.Export.Xl (the DevExpress spreadsheet export API, not served): the members the
// reports module calls. Backed by EPPlus 4.5.3.3: a document is an ExcelPackage, each sheet a worksheet,
// rows and cells are written in the order they are created (columns left to right, rows top to bottom),
// and the workbook is saved to the caller's stream when the document is disposed.
using System;
using System.Drawing;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace DevExpress.Export.Xl
{
    public enum XlDocumentFormat { Xlsx, Xls }

    public enum XlFontSchemeStyles { None, Minor, Major }

    public static class XlExport
    {
        public static IXlExporter CreateExporter(XlDocumentFormat documentFormat) => new EpplusXlExporter(documentFormat);
    }

    public interface IXlExporter
    {
        IXlDocument CreateDocument(Stream stream);
    }

    public interface IXlDocument : IDisposable
    {
        IXlSheet CreateSheet();
    }

    public partial interface IXlSheet : IDisposable
    {
        string Name { get; set; }
        IXlRow CreateRow();
        IXlColumn CreateColumn();
    }

    public partial interface IXlRow : IDisposable
    {
        int RowIndex { get; }
        float HeightInPoints { get; set; }
        IXlCell CreateCell();
    }

    public partial interface IXlColumn : IDisposable
    {
        int ColumnIndex { get; }
        float WidthInCharacters { get; set; }
        XlCellFormatting Formatting { get; set; }
        void ApplyFormatting(XlCellFormatting formatting);
    }

    public interface IXlCell : IDisposable
    {
        int RowIndex { get; }
        int ColumnIndex { get; }
        XlVariantValue Value { get; set; }
        XlCellFormatting Formatting { get; set; }
        void ApplyFormatting(XlCellFormatting formatting);
        void SetFormula(IXlFormulaParameter formula);
    }

    /// <summary>A cell value: empty, text, number, boolean or date.</summary>
    public struct XlVariantValue
    {
        private readonly object _value;

        private XlVariantValue(object value) { _value = value; }

        public static readonly XlVariantValue Empty = new XlVariantValue(null);

        public bool IsEmpty => _value == null;
        public bool IsNumeric => _value is double;
        public bool IsBoolean => _value is bool;

        /// <summary>The value as EPPlus stores it (null when empty).</summary>
        public object ToObject() => _value;

        public static implicit operator XlVariantValue(string value) => value == null ? Empty : new XlVariantValue(value);
        public static implicit operator XlVariantValue(double value) => new XlVariantValue(value);
        public static implicit operator XlVariantValue(int value) => new XlVariantValue((double)value);
        public static implicit operator XlVariantValue(bool value) => new XlVariantValue(value);
        public static implicit operator XlVariantValue(DateTime value) => new XlVariantValue(value);

        public override string ToString() => _value?.ToString() ?? string.Empty;
    }

    public partial class XlColor
    {
        public Color Rgb { get; private set; }
        public bool IsEmpty { get; private set; }

        public static XlColor Empty => new XlColor { IsEmpty = true };
        public static XlColor FromArgb(int red, int green, int blue) => new XlColor { Rgb = Color.FromArgb(red, green, blue) };
        public static XlColor FromArgb(int argb) => new XlColor { Rgb = Color.FromArgb(argb) };
    }

    public class XlFont
    {
        public string Name { get; set; }
        public double Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public XlColor Color { get; set; }
        public XlFontSchemeStyles SchemeStyle { get; set; }
    }

    public class XlFill
    {
        public XlColor ForeColor { get; private set; }

        public static XlFill SolidFill(XlColor color) => new XlFill { ForeColor = color };
    }

    /// <summary>An Excel number format code such as "#,0.00".</summary>
    public class XlNumberFormat
    {
        public string FormatCode { get; }

        public XlNumberFormat(string formatCode) { FormatCode = formatCode; }

        public static implicit operator XlNumberFormat(string formatCode) => formatCode == null ? null : new XlNumberFormat(formatCode);

        public override string ToString() => FormatCode;
    }

    public partial class XlCellFormatting
    {
        public XlFont Font { get; set; }
        public XlFill Fill { get; set; }
        public XlNumberFormat NumberFormat { get; set; }

        /// <summary>Copies the parts that <paramref name="other"/> sets over this formatting.</summary>
        public void MergeWith(XlCellFormatting other)
        {
            if (other == null) return;
            if (other.Font != null) Font = other.Font;
            if (other.Fill != null) Fill = other.Fill;
            if (other.NumberFormat != null) NumberFormat = other.NumberFormat;
            if (other.Alignment != null) Alignment = other.Alignment;
        }

        /// <summary>
        /// Font.SchemeStyle is never written to the EPPlus style, so a minor or major scheme set on
        /// the font is lost in this stub, whereas DevExpress writes it to the workbook.
        /// </summary>
        internal void WriteTo(ExcelStyle style)
        {
            if (Font != null)
            {
                if (!string.IsNullOrEmpty(Font.Name)) style.Font.Name = Font.Name;
                if (Font.Size > 0) style.Font.Size = (float)Font.Size;
                style.Font.Bold = Font.Bold;
                style.Font.Italic = Font.Italic;
                if (Font.Color != null && !Font.Color.IsEmpty) style.Font.Color.SetColor(Font.Color.Rgb);
            }
            if (Fill?.ForeColor != null && !Fill.ForeColor.IsEmpty)
            {
                style.Fill.PatternType = ExcelFillStyle.Solid;
                style.Fill.BackgroundColor.SetColor(Fill.ForeColor.Rgb);
            }
            if (NumberFormat != null)
            {
                style.Numberformat.Format = NumberFormat.FormatCode;
            }
            Alignment?.WriteTo(style);
        }
    }

    internal sealed class EpplusXlExporter : IXlExporter
    {
        private readonly XlDocumentFormat _format;

        public EpplusXlExporter(XlDocumentFormat format) { _format = format; }

        public IXlDocument CreateDocument(Stream stream)
        {
            // Only XLSX is written here. Asking for XLS passes CreateExporter and then fails when
            // the document is created, unlike DevExpress, which exports both formats.
            if (_format != XlDocumentFormat.Xlsx)
                throw new NotSupportedException("Only the XLSX format is written by this stand-in.");
            return new EpplusXlDocument(stream);
        }
    }

    internal sealed class EpplusXlDocument : IXlDocument
    {
        private readonly Stream _stream;
        private readonly ExcelPackage _package = new ExcelPackage();
        private bool _disposed;

        public EpplusXlDocument(Stream stream) { _stream = stream; }

        public IXlSheet CreateSheet()
        {
            var worksheet = _package.Workbook.Worksheets.Add("Sheet" + (_package.Workbook.Worksheets.Count + 1));
            return new EpplusXlSheet(worksheet);
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            _package.SaveAs(_stream);
            _package.Dispose();
        }
    }

    internal sealed partial class EpplusXlSheet : IXlSheet
    {
        private readonly ExcelWorksheet _worksheet;
        private int _rowCount;
        private int _columnCount;

        public EpplusXlSheet(ExcelWorksheet worksheet) { _worksheet = worksheet; }

        public string Name
        {
            get => _worksheet.Name;
            set => _worksheet.Name = value;
        }

        /// <summary>
        /// Row and column numbers are EPPlus indexes and start at 1, unlike DevExpress, where
        /// RowIndex and ColumnIndex are zero-based. The first row created here reports RowIndex 1,
        /// not 0, and the third column ColumnIndex 3.
        /// </summary>
        public IXlRow CreateRow() => new EpplusXlRow(_worksheet, ++_rowCount);

        public IXlColumn CreateColumn() => new EpplusXlColumn(_worksheet, ++_columnCount);

        public void Dispose() => WriteMergedCells();
    }

    internal sealed partial class EpplusXlColumn : IXlColumn
    {
        private readonly ExcelWorksheet _worksheet;

        public EpplusXlColumn(ExcelWorksheet worksheet, int index) { _worksheet = worksheet; ColumnIndex = index; }

        public int ColumnIndex { get; }
        public float WidthInCharacters { get; set; } = -1;
        public XlCellFormatting Formatting { get; set; }

        public void ApplyFormatting(XlCellFormatting formatting)
        {
            if (Formatting == null) Formatting = new XlCellFormatting();
            Formatting.MergeWith(formatting);
        }

        public void Dispose()
        {
            var column = _worksheet.Column(ColumnIndex);
            if (WidthInCharacters >= 0) column.Width = WidthInCharacters;
            if (WidthInPixels >= 0) column.Width = WidthInPixels / PixelsPerCharacter;
            Formatting?.WriteTo(column.Style);
        }
    }

    internal sealed partial class EpplusXlRow : IXlRow
    {
        private readonly ExcelWorksheet _worksheet;
        private int _cellCount;

        public EpplusXlRow(ExcelWorksheet worksheet, int index) { _worksheet = worksheet; RowIndex = index; }

        public int RowIndex { get; }
        public float HeightInPoints { get; set; } = -1;

        /// <summary>
        /// Cells count from 1 within their row, for the same EPPlus reason, so the first cell of
        /// the second row is written to sheet cell [2, 1], where DevExpress would report column 0
        /// and row 1.
        /// </summary>
        public IXlCell CreateCell() => new EpplusXlCell(_worksheet, RowIndex, ++_cellCount);

        public void Dispose()
        {
            if (HeightInPoints >= 0) _worksheet.Row(RowIndex).Height = HeightInPoints;
        }
    }

    internal sealed class EpplusXlCell : IXlCell
    {
        private readonly ExcelWorksheet _worksheet;
        private XlCellFormatting _formatting;

        public EpplusXlCell(ExcelWorksheet worksheet, int row, int column)
        {
            _worksheet = worksheet;
            RowIndex = row;
            ColumnIndex = column;
        }

        public int RowIndex { get; }
        public int ColumnIndex { get; }
        public XlVariantValue Value { get; set; } = XlVariantValue.Empty;

        public XlCellFormatting Formatting
        {
            get => _formatting ?? (_formatting = new XlCellFormatting());
            set => _formatting = value;
        }

        public void ApplyFormatting(XlCellFormatting formatting) => Formatting.MergeWith(formatting);

        private string _formula;

        public void SetFormula(IXlFormulaParameter formula) => _formula = formula?.ToFormulaText();

        public void Dispose()
        {
            var cell = _worksheet.Cells[RowIndex, ColumnIndex];
            if (_formula != null)
            {
                cell.Formula = _formula;
            }
            else
            {
                cell.Value = Value.ToObject();
            }
            _formatting?.WriteTo(cell.Style);
        }
    }
}
