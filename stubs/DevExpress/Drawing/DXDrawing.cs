// Stands in for DevExpress.Drawing and DevExpress.Drawing.Printing (the DevExpress cross-platform drawing
// primitives used by its report engine, not served): fonts, margins and paper kinds as plain values,
// converting to and from System.Drawing where the reports' code does so.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.Drawing
{
    [Flags]
    public enum DXFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }

    public enum DXGraphicsUnit { World = 0, Display = 1, Pixel = 2, Point = 3, Inch = 4, Document = 5, Millimeter = 6 }

    public class DXFontAdditionalProperty
    {
        public DXFontAdditionalProperty(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }

    public class DXFont
    {
        public DXFont(string name, float size) : this(name, size, DXFontStyle.Regular, DXGraphicsUnit.Point) { }
        public DXFont(string name, float size, DXFontStyle style) : this(name, size, style, DXGraphicsUnit.Point) { }
        public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit) : this(name, size, style, unit, new DXFontAdditionalProperty[0]) { }
        public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit, params DXFontAdditionalProperty[] additionalProperties)
        {
            Name = name;
            Size = size;
            Style = style;
            Unit = unit;
            AdditionalProperties = additionalProperties ?? new DXFontAdditionalProperty[0];
        }

        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }
        public DXGraphicsUnit Unit { get; }
        public DXFontAdditionalProperty[] AdditionalProperties { get; }
        public bool Bold => (Style & DXFontStyle.Bold) != 0;
        public bool Italic => (Style & DXFontStyle.Italic) != 0;
        public bool Underline => (Style & DXFontStyle.Underline) != 0;

        public static implicit operator DXFont(Font font) =>
            font == null ? null : new DXFont(font.Name, font.Size, (DXFontStyle)(int)font.Style, (DXGraphicsUnit)(int)font.Unit);

        public static explicit operator Font(DXFont font) =>
            font == null ? null : new Font(font.Name, font.Size, (FontStyle)(int)font.Style, (GraphicsUnit)(int)font.Unit);
    }

    /// <summary>Page margins in report units.</summary>
    public class DXMargins
    {
        public DXMargins() { }
        public DXMargins(float left, float right, float top, float bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }

        public static implicit operator DXMargins(Margins margins) =>
            margins == null ? null : new DXMargins(margins.Left, margins.Right, margins.Top, margins.Bottom);
    }
}

namespace DevExpress.Drawing.Printing
{
    /// <summary>
    /// This stub defines only six paper kinds, while DevExpress lists the full set. The values
    /// shown keep the numbers of System.Drawing.Printing.PaperKind, so an int cast between the two
    /// enums holds for these.
    /// </summary>
    public enum DXPaperKind { Custom = 0, Letter = 1, Legal = 5, A3 = 8, A4 = 9, A5 = 11 }
}
