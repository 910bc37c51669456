// Stands in for DevExpress.XtraReports and DevExpress.XtraReports.UI (the DevExpress report engine,
// not served): reports, bands, tables, labels, subreports, styles, bindings and calculated fields as a
// plain object model that keeps what the reports' layout code sets (sizes, styles, bindings, data
// sources) and lets it run. It lays out and renders nothing: CreateDocument only marks the document made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports
{
    /// <summary>A report that a preview or exporter can turn into a document.</summary>
    public interface IReport : IComponent
    {
        PrintingSystemBase PrintingSystem { get; }
        void CreateDocument();
        void StopPageBuilding();
    }
}

namespace DevExpress.XtraReports.UI
{
    public delegate void BeforePrintEventHandler(object sender, CancelEventArgs e);

    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

    public enum SnappingMode { None, SnapLines, SnapToGrid, SnapToGridAndSnapLines }

    public enum FieldType { None, String, DateTime, TimeSpan, Byte, Int16, Int32, Float, Double, Decimal, Boolean, Guid }

    public enum PrintOnPages { AllPages, NotWithReportHeader, NotWithReportFooter, NotWithReportHeaderAndReportFooter }

    public enum XRColumnSortOrder { None, Ascending, Descending }

    public class StylePriority
    {
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;

        public void Assign(StylePriority other)
        {
            UseBackColor = other.UseBackColor; UseBorderColor = other.UseBorderColor;
            UseBorderDashStyle = other.UseBorderDashStyle; UseBorders = other.UseBorders;
            UseBorderWidth = other.UseBorderWidth; UseFont = other.UseFont; UseForeColor = other.UseForeColor;
            UsePadding = other.UsePadding; UseTextAlignment = other.UseTextAlignment;
        }
    }

    /// <summary>Appearance settings shared by controls and styles.</summary>
    public class XRControlStyle : Component
    {
        public string Name { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; } = 1F;
        public BorderDashStyle BorderDashStyle { get; set; }
        public DXFont Font { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
        public StylePriority StylePriority { get; } = new StylePriority();
    }

    public class XRControlStyleSheet : IEnumerable<XRControlStyle>
    {
        private readonly List<XRControlStyle> _styles = new List<XRControlStyle>();

        public XRControlStyle this[string name] => _styles.FirstOrDefault(s => s.Name == name);
        public int Count => _styles.Count;
        public void Add(XRControlStyle style) { if (!_styles.Contains(style)) _styles.Add(style); }
        public void AddRange(XRControlStyle[] styles) { foreach (var style in styles) Add(style); }
        public IEnumerator<XRControlStyle> GetEnumerator() => _styles.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XRControlStyles
    {
        public XRControlStyle Style { get; set; }
        public XRControlStyle OddStyle { get; set; }
        public XRControlStyle EvenStyle { get; set; }
    }

    /// <summary>Binds a property of a control to an expression, evaluated at the named event.</summary>
    public class ExpressionBinding
    {
        public ExpressionBinding() { }
        public ExpressionBinding(string propertyName, string expression) : this("BeforePrint", propertyName, expression) { }
        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName; PropertyName = propertyName; Expression = expression;
        }

        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }

    public class ExpressionBindingCollection : List<ExpressionBinding>
    {
        public void AddRange(ExpressionBinding[] bindings) => base.AddRange(bindings);
    }

    /// <summary>The older data binding: a control property bound to a data member.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString;
        }

        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; set; }
    }

    public class XRBindingCollection : List<XRBinding>
    {
        public XRBinding this[string propertyName] => this.FirstOrDefault(b => b.PropertyName == propertyName);
        public void AddRange(XRBinding[] bindings) => base.AddRange(bindings);
    }

    public class Formatting
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
        public Color ForeColor { get; set; } = Color.Empty;
        public Color BackColor { get; set; } = Color.Empty;
        public DXFont Font { get; set; }
    }

    /// <summary>Applies <see cref="Formatting"/> to a control when <see cref="Condition"/> holds.</summary>
    public class FormattingRule : Component
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public Formatting Formatting { get; } = new Formatting();
    }

    public class FormattingRuleCollection : List<FormattingRule>
    {
        public void AddRange(FormattingRule[] rules) => base.AddRange(rules);
        public void AddRange(FormattingRuleCollection rules) => base.AddRange(rules.ToList());
    }

    public class CalculatedField : Component
    {
        public CalculatedField() { }
        public CalculatedField(object dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Expression { get; set; }
        public FieldType FieldType { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class CalculatedFieldCollection : List<CalculatedField>
    {
        public void AddRange(CalculatedField[] fields) => base.AddRange(fields);
    }

    /// <summary>The child controls of a control, in order; the order decides the layout of bands.</summary>
    public class XRControlCollection : IEnumerable<XRControl>
    {
        private readonly XRControl _owner;
        private readonly List<XRControl> _items = new List<XRControl>();

        public XRControlCollection(XRControl owner) { _owner = owner; }

        public int Count => _items.Count;
        public XRControl this[int index] => _items[index];
        public XRControl this[string name] => _items.FirstOrDefault(c => c.Name == name);

        public void Add(XRControl control)
        {
            if (control == null || _items.Contains(control)) return;
            _items.Add(control);
            control.Parent = _owner;
        }

        public void AddRange(XRControl[] controls) { foreach (var control in controls) Add(control); }

        public void Remove(XRControl control)
        {
            if (_items.Remove(control)) control.Parent = null;
        }

        public void RemoveAt(int index) => Remove(_items[index]);

        public bool Contains(XRControl control) => _items.Contains(control);
        public int IndexOf(XRControl control) => _items.IndexOf(control);

        public void SetChildIndex(XRControl control, int index)
        {
            if (!_items.Remove(control)) return;
            _items.Insert(Math.Max(0, Math.Min(index, _items.Count)), control);
        }

        internal void Insert(int index, XRControl control)
        {
            _items.Insert(index, control);
            control.Parent = _owner;
        }

        public IEnumerator<XRControl> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Base of every report element: its layout, appearance, bindings and print events.</summary>
    public class XRControl : Component, ISupportInitialize
    {
        private XRControlCollection _controls;

        public XRControl() { }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        public string Name { get; set; }
        public virtual string Text { get; set; } = string.Empty;
        public string TextFormatString { get; set; }
        public string XlsxFormatString { get; set; }
        public float Dpi { get; set; } = 100F;
        public virtual bool Visible { get; set; } = true;
        public object Tag { get; set; }

        public PointFloat LocationFloat { get; set; }
        public virtual SizeF SizeF { get; set; }

        public PointF LocationF
        {
            get => new PointF(LocationFloat.X, LocationFloat.Y);
            set => LocationFloat = new PointFloat(value.X, value.Y);
        }

        public Point Location
        {
            get => new Point((int)LocationFloat.X, (int)LocationFloat.Y);
            set => LocationFloat = new PointFloat(value.X, value.Y);
        }

        public Size Size
        {
            get => new Size((int)SizeF.Width, (int)SizeF.Height);
            set => SizeF = new SizeF(value.Width, value.Height);
        }

        public virtual float HeightF
        {
            get => SizeF.Height;
            set => SizeF = new SizeF(SizeF.Width, value);
        }

        public virtual float WidthF
        {
            get => SizeF.Width;
            set => SizeF = new SizeF(value, SizeF.Height);
        }

        public int Height
        {
            get => (int)HeightF;
            set => HeightF = value;
        }

        public int Width
        {
            get => (int)WidthF;
            set => WidthF = value;
        }

        public int Left
        {
            get => (int)LocationFloat.X;
            set => LocationFloat = new PointFloat(value, LocationFloat.Y);
        }

        public int Top
        {
            get => (int)LocationFloat.Y;
            set => LocationFloat = new PointFloat(LocationFloat.X, value);
        }

        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; } = 1F;
        public BorderDashStyle BorderDashStyle { get; set; }
        public DXFont Font { get; set; } = new DXFont("Arial", 9.75F);
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool Multiline { get; set; }
        public bool KeepTogether { get; set; }

        public string StyleName { get; set; }
        public string OddStyleName { get; set; }
        public string EvenStyleName { get; set; }
        public XRControlStyles Styles { get; } = new XRControlStyles();
        public StylePriority StylePriority { get; } = new StylePriority();

        public ExpressionBindingCollection ExpressionBindings { get; } = new ExpressionBindingCollection();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public FormattingRuleCollection FormattingRules { get; } = new FormattingRuleCollection();

        public virtual XRControlCollection Controls => _controls ?? (_controls = new XRControlCollection(this));

        public XRControl Parent { get; internal set; }

        /// <summary>The nearest report or detail report that holds this control.</summary>
        public XtraReportBase Report
        {
            get
            {
                for (var control = Parent; control != null; control = control.Parent)
                    if (control is XtraReportBase report) return report;
                return this as XtraReportBase;
            }
        }

        /// <summary>The top report that holds this control.</summary>
        public XtraReport RootReport
        {
            get
            {
                XtraReport root = this as XtraReport;
                for (var control = Parent; control != null; control = control.Parent)
                    if (control is XtraReport report) root = report;
                return root;
            }
        }

        public event BeforePrintEventHandler BeforePrint;
        public event EventHandler AfterPrint;

        protected virtual void OnAfterPrint(EventArgs e) => AfterPrint?.Invoke(this, e);

        /// <summary>
        /// The appearance this control prints with: its named style (from the root report's style
        /// sheet) overlaid by the properties the control sets itself.
        /// </summary>
        public XRControlStyle GetEffectiveStyle()
        {
            XRControlStyle named = StyleName == null ? null : RootReport?.StyleSheet[StyleName];
            var style = new XRControlStyle
            {
                Name = StyleName,
                BackColor = BackColor != Color.Empty || named == null ? BackColor : named.BackColor,
                ForeColor = ForeColor != Color.Empty || named == null ? ForeColor : named.ForeColor,
                BorderColor = BorderColor != Color.Empty || named == null ? BorderColor : named.BorderColor,
                Borders = Borders,
                BorderWidth = BorderWidth,
                BorderDashStyle = BorderDashStyle,
                Font = named != null && StylePriority.UseFont && named.Font != null ? named.Font : Font,
                Padding = Padding,
                TextAlignment = TextAlignment
            };
            return style;
        }

        public void ResetBackColor() => BackColor = Color.Empty;
        public void ResetForeColor() => ForeColor = Color.Empty;

        public void ApplyStyle(XRControlStyle style)
        {
            if (style == null) return;
            if (style.BackColor != Color.Empty) BackColor = style.BackColor;
            if (style.ForeColor != Color.Empty) ForeColor = style.ForeColor;
            if (style.BorderColor != Color.Empty) BorderColor = style.BorderColor;
            Borders = style.Borders;
            BorderWidth = style.BorderWidth;
            BorderDashStyle = style.BorderDashStyle;
            if (style.Font != null) Font = style.Font;
            Padding = style.Padding;
            TextAlignment = style.TextAlignment;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A control whose text can embed data fields.</summary>
    public class XRFieldEmbeddableControl : XRControl
    {
    }

    public class XRLabel : XRFieldEmbeddableControl
    {
    }

    public class XRPageInfo : XRLabel
    {
        public string Format { get; set; }
    }

    public class XRRichText : XRLabel
    {
        public string Rtf { get; set; }
        public string SerializableRtfString { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
    }

    public class XRPanel : XRControl
    {
    }

    public class XRPageBreak : XRControl
    {
    }

    public class XRSubreport : XRControl
    {
        private XtraReport _reportSource;

        public XtraReport ReportSource
        {
            get => _reportSource;
            set
            {
                _reportSource = value;
                if (value != null) value.Parent = this;
            }
        }
    }

    public class XRWatermark : Watermark
    {
        public string Id { get; set; }
    }

    public class WatermarkCollection : List<Watermark>
    {
        public void AddRange(Watermark[] watermarks) => base.AddRange(watermarks);
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1D;
        public int RowSpan { get; set; } = 1;
        public XRTableRow Row => Parent as XRTableRow;
    }

    public class XRTableCellCollection : IEnumerable<XRTableCell>
    {
        private readonly XRTableRow _row;

        public XRTableCellCollection(XRTableRow row) { _row = row; }

        private List<XRTableCell> Cells => _row.Controls.OfType<XRTableCell>().ToList();

        public int Count => Cells.Count;
        public XRTableCell this[int index] => Cells[index];
        public XRTableCell this[string name] => Cells.FirstOrDefault(c => c.Name == name);
        public void Add(XRTableCell cell) => _row.Controls.Add(cell);
        public void AddRange(XRTableCell[] cells) => _row.Controls.AddRange(cells);
        public void Insert(int index, XRTableCell cell) => _row.Controls.Insert(index, cell);
        public void Remove(XRTableCell cell) => _row.Controls.Remove(cell);
        public int IndexOf(XRTableCell cell) => Cells.IndexOf(cell);
        public IEnumerator<XRTableCell> GetEnumerator() => Cells.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow() { Cells = new XRTableCellCollection(this); }

        public double Weight { get; set; } = 1D;
        public XRTableCellCollection Cells { get; }
        public XRTable Table => Parent as XRTable;
    }

    public class XRTableRowCollection : IEnumerable<XRTableRow>
    {
        private readonly XRTable _table;

        public XRTableRowCollection(XRTable table) { _table = table; }

        private List<XRTableRow> Rows => _table.Controls.OfType<XRTableRow>().ToList();

        public int Count => Rows.Count;
        public XRTableRow this[int index] => Rows[index];
        public void Add(XRTableRow row) => _table.Controls.Add(row);
        public void AddRange(XRTableRow[] rows) => _table.Controls.AddRange(rows);
        public void Remove(XRTableRow row) => _table.Controls.Remove(row);
        public IEnumerator<XRTableRow> GetEnumerator() => Rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XRTable : XRControl
    {
        public XRTable() { Rows = new XRTableRowCollection(this); }

        public XRTableRowCollection Rows { get; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Inserts a new cell right of <paramref name="cell"/>'s column in every row and returns the new
        /// cells, first row first. The new cells copy the neighbour's appearance and weight.
        /// </summary>
        public XRTableCell[] InsertColumnToRight(XRTableCell cell, bool inheritBorders)
        {
            int columnIndex = cell.Row.Cells.IndexOf(cell);
            var created = new List<XRTableCell>();
            foreach (XRTableRow row in Rows)
            {
                int index = Math.Min(columnIndex, row.Cells.Count - 1);
                XRTableCell neighbour = index >= 0 ? row.Cells[index] : null;
                var newCell = new XRTableCell { Dpi = Dpi };
                if (neighbour != null)
                {
                    newCell.Weight = neighbour.Weight;
                    newCell.SizeF = neighbour.SizeF;
                    newCell.Font = neighbour.Font;
                    newCell.Padding = neighbour.Padding;
                    newCell.BackColor = neighbour.BackColor;
                    newCell.ForeColor = neighbour.ForeColor;
                    if (inheritBorders)
                    {
                        newCell.Borders = neighbour.Borders;
                        newCell.BorderColor = neighbour.BorderColor;
                        newCell.BorderWidth = neighbour.BorderWidth;
                    }
                }
                row.Cells.Insert(index + 1, newCell);
                created.Add(newCell);
            }
            WidthF += created.Count > 0 ? created[0].WidthF : 0F;
            return created.ToArray();
        }

        /// <summary>Removes the cell at the column of <paramref name="cell"/> from every row.</summary>
        public void DeleteColumn(XRTableCell cell)
        {
            int columnIndex = cell.Row?.Cells.IndexOf(cell) ?? -1;
            if (columnIndex < 0) return;
            foreach (XRTableRow row in Rows)
            {
                if (columnIndex < row.Cells.Count) row.Cells.Remove(row.Cells[columnIndex]);
            }
            WidthF = Math.Max(0F, WidthF - cell.WidthF);
        }
    }

    public class HierarchyPrintOptions
    {
        public float Indent { get; set; }
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
    }

    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName) { FieldName = fieldName; }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }

        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; } = XRColumnSortOrder.Ascending;
    }

    public class GroupFieldCollection : List<GroupField>
    {
        public void AddRange(GroupField[] fields) => base.AddRange(fields);
    }

    public abstract class Band : XRControl
    {
        public PageBreak PageBreak { get; set; }
    }

    public enum PageBreak { None, BeforeBand, AfterBand, BeforeBandExceptFirstEntry, AfterBandExceptLastEntry }

    public class BandCollection : IEnumerable<Band>
    {
        private readonly XtraReportBase _owner;

        public BandCollection(XtraReportBase owner) { _owner = owner; }

        private IEnumerable<Band> Bands => _owner.Controls.OfType<Band>();

        public int Count => Bands.Count();
        public Band this[int index] => Bands.ElementAt(index);
        public Band this[string name] => Bands.FirstOrDefault(b => b.Name == name);
        public void Add(Band band) => _owner.Controls.Add(band);
        public void AddRange(Band[] bands) => _owner.Controls.AddRange(bands);
        public void Remove(Band band) => _owner.Controls.Remove(band);
        public IEnumerator<Band> GetEnumerator() => Bands.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DetailBand : Band
    {
        public HierarchyPrintOptions HierarchyPrintOptions { get; } = new HierarchyPrintOptions();
        public bool KeepTogetherWithDetailReports { get; set; }
    }

    public class TopMarginBand : Band { }

    public class BottomMarginBand : Band { }

    public class PageHeaderBand : Band
    {
        public PrintOnPages PrintOn { get; set; }
    }

    public class PageFooterBand : Band
    {
        public PrintOnPages PrintOn { get; set; }
    }

    public class ReportHeaderBand : Band { }

    public class ReportFooterBand : Band
    {
    }

    public class GroupHeaderBand : Band
    {
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public int Level { get; set; }
    }

    public class ReportPrintOptions
    {
        public bool PrintOnEmptyDataSource { get; set; } = true;
    }

    /// <summary>A report or a detail report: bands over a data source whose current row can be read.</summary>
    public class XtraReportBase : Band
    {
        private readonly List<object> _currentRows = new List<object>();

        public XtraReportBase() { Bands = new BandCollection(this); }

        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string FilterString { get; set; }
        public CalculatedFieldCollection CalculatedFields { get; } = new CalculatedFieldCollection();
        public ReportPrintOptions ReportPrintOptions { get; } = new ReportPrintOptions();

        /// <summary>Index of the data row being printed; this stand-in never prints, so it stays 0.</summary>
        public int CurrentRowIndex { get; protected set; }

        /// <summary>The data row being printed; this stand-in never prints, so it is the first row or null.</summary>
        public object GetCurrentRow()
        {
            if (DataSource is IEnumerable rows && !(DataSource is string))
            {
                foreach (object row in rows) return row;
            }
            return null;
        }
    }

    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
        public bool Expanded { get; set; } = true;
    }

    public class XtraReport : XtraReportBase, IReport, ISupportInitialize
    {
        private PrintingSystemBase _printingSystem;

        public bool Landscape { get; set; }
        public DXMargins Margins { get; set; } = new DXMargins(100F, 100F, 100F, 100F);
        public int PageHeight { get; set; } = 1100;
        public int PageWidth { get; set; } = 850;
        public DXPaperKind PaperKind { get; set; } = DXPaperKind.Letter;
        public ReportUnit ReportUnit { get; set; }
        public float SnapGridSize { get; set; }
        public SnappingMode SnappingMode { get; set; }
        public string Version { get; set; }
        public string DisplayName { get; set; }
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public Watermark Watermark { get; } = new Watermark();
        public WatermarkCollection Watermarks { get; } = new WatermarkCollection();
        public List<IComponent> ComponentStorage { get; } = new List<IComponent>();
        public FormattingRuleCollection FormattingRuleSheet { get; } = new FormattingRuleCollection();
        public ExportOptions ExportOptions => PrintingSystem.ExportOptions;

        public PrintingSystemBase PrintingSystem => _printingSystem ?? (_printingSystem = new PrintingSystemBase());

        /// <summary>Whether CreateDocument has run.</summary>
        public bool IsDocumentCreated { get; private set; }

        public void CreateDocument()
        {
            PrintingSystem.Document.Name = Name;
            IsDocumentCreated = true;
        }

        public void CreateDocument(bool buildPagesInBackground) => CreateDocument();

        /// <summary>Pages are never built in the background here, so there is nothing to stop.</summary>
        public void StopPageBuilding()
        {
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
