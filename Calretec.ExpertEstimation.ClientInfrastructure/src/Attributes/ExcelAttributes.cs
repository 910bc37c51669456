namespace Calretec.ExpertEstimation.ClientInfrastructure.Attributes
{
    /// <summary>
    /// On a row property: the column's header text, the registry key of its cell style and its
    /// width in characters (0 or less lets Excel fit it). Without a header the property name is used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ExcelStyleAttribute : Attribute
    {
        public ExcelStyleAttribute(string styleKey)
            : this(null, styleKey, 0)
        {
        }

        public ExcelStyleAttribute(string styleKey, double width)
            : this(null, styleKey, width)
        {
        }

        public ExcelStyleAttribute(string header, string styleKey)
            : this(header, styleKey, 0)
        {
        }

        public ExcelStyleAttribute(string header, string styleKey, double width)
        {
            Header = header;
            StyleKey = styleKey;
            Width = width;
        }

        public string Header { get; }

        public string StyleKey { get; }

        public double Width { get; set; }
    }

    /// <summary>
    /// On a row type: the registry key of the style of its cells that have no style of their own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExcelRowStyleAttribute : Attribute
    {
        public ExcelRowStyleAttribute(string styleKey)
        {
            StyleKey = styleKey;
        }

        public string StyleKey { get; }
    }

    /// <summary>
    /// On a row type: the row is laid out cell by cell and gets no header row.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ManualExcelRowAttribute : Attribute
    {
    }
}
