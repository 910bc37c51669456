// Stands in for DevExpress.Xpf.Grid's layout saving and filter criterion (GridControl.SaveLayoutToStream,
// RestoreLayoutFromStream, FilterCriteria) as the client uses them: the columns' place, width,
// visibility and grouping and the sort order are written as XML; the filter is kept as the
// grid's filter text.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpf.Grid
{
    public partial class GridControl
    {
        /// <summary>
        /// The filter of the rows, kept as the grid's FilterString; null clears it.
        /// </summary>
        public CriteriaOperator FilterCriteria
        {
            get => CriteriaOperator.Parse(FilterString);
            set => FilterString = value == null ? null : CriteriaOperator.ToString(value);
        }

        /// <summary>
        /// Writes the columns (by field name) and the sort order as XML.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            new XElement("GridLayout",
                    new XElement("Columns", Columns.Select(c => new XElement("Column",
                        new XAttribute("FieldName", c.FieldName ?? string.Empty),
                        new XAttribute("Visible", c.Visible),
                        new XAttribute("VisibleIndex", c.VisibleIndex),
                        new XAttribute("Width", c.Width),
                        new XAttribute("GroupIndex", c.GroupIndex)))),
                    new XElement("SortInfo", SortInfo.Select(s => new XElement("Sort",
                        new XAttribute("FieldName", s.FieldName ?? string.Empty),
                        new XAttribute("SortOrder", s.SortOrder)))))
                .Save(stream);
        }

        /// <summary>
        /// Applies a layout written by SaveLayoutToStream to the columns of the same field name;
        /// columns the layout does not name keep theirs. The sort order is replaced.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            foreach (var element in layout.Elements("Columns").Elements("Column"))
            {
                var column = Columns.FirstOrDefault(c => c.FieldName == (string)element.Attribute("FieldName"));
                if (column == null) continue;
                column.Visible = (bool)element.Attribute("Visible");
                column.VisibleIndex = (int)element.Attribute("VisibleIndex");
                column.Width = (double)element.Attribute("Width");
                column.GroupIndex = (int)element.Attribute("GroupIndex");
            }

            var sortInfo = layout.Element("SortInfo");
            if (sortInfo == null) return;
            SortInfo.Clear();
            foreach (var element in sortInfo.Elements("Sort"))
            {
                SortInfo.Add(new GridSortInfo((string)element.Attribute("FieldName"),
                    (ColumnSortOrder)System.Enum.Parse(typeof(ColumnSortOrder), (string)element.Attribute("SortOrder"))));
            }
        }
    }
}
