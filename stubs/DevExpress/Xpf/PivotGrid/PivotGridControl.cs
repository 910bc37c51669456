// Stands in for DevExpress.Xpf.PivotGrid (PivotGridControl, PivotGridField), the pivot grid of the
// desktop client's (006) analysis views: a plain control holding its fields (name, area, place,
// visibility) and saving/restoring that layout as XML. Nothing is aggregated or drawn.
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DevExpress.Xpf.PivotGrid
{
    public enum FieldArea
    {
        RowArea,
        ColumnArea,
        FilterArea,
        DataArea
    }

    public class PivotGridField : FrameworkContentElement
    {
        public string FieldName { get; set; }

        public object Caption { get; set; }

        public FieldArea Area { get; set; }

        public int AreaIndex { get; set; }

        public bool Visible { get; set; } = true;
    }

    public class PivotGridControl : Control
    {
        public ObservableCollection<PivotGridField> Fields { get; } = new ObservableCollection<PivotGridField>();

        public object DataSource { get; set; }

        /// <summary>
        /// Writes the fields' area, place and visibility (by name) as XML.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            new XElement("PivotGridLayout",
                    Fields.Select(f => new XElement("Field",
                        new XAttribute("Name", f.Name ?? string.Empty),
                        new XAttribute("FieldName", f.FieldName ?? string.Empty),
                        new XAttribute("Area", f.Area),
                        new XAttribute("AreaIndex", f.AreaIndex),
                        new XAttribute("Visible", f.Visible))))
                .Save(stream);
        }

        /// <summary>
        /// Applies a layout written by SaveLayoutToStream to the fields of the same name; fields
        /// the layout does not name keep theirs.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            foreach (var element in XElement.Load(stream).Elements("Field"))
            {
                var name = (string)element.Attribute("Name");
                var fieldName = (string)element.Attribute("FieldName");
                var field = Fields.FirstOrDefault(f => !string.IsNullOrEmpty(name) ? f.Name == name : f.FieldName == fieldName);
                if (field == null) continue;
                field.Area = (FieldArea)System.Enum.Parse(typeof(FieldArea), (string)element.Attribute("Area"));
                field.AreaIndex = (int)element.Attribute("AreaIndex");
                field.Visible = (bool)element.Attribute("Visible");
            }
        }
    }
}
