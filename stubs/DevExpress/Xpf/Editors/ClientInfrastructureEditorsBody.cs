// Stands in for more of DevExpress.Xpf.Editors (not served): the members the client infrastructure
// (007) calls inside its editor, combo box, colour palette and lookup code. Plain WPF underneath.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    /// <summary>The text box inside a text editor; its edit value is its text.</summary>
    public class EditBoxTextBox : TextBox
    {
        public object EditValue
        {
            get => Text;
            set => Text = value?.ToString();
        }
    }

    public partial class TextEditBase
    {
        public TextWrapping TextWrapping
        {
            get => EditBox.TextWrapping;
            set => EditBox.TextWrapping = value;
        }
    }

    /// <summary>A row of a combo box's popup list.</summary>
    public class ComboBoxEditItem : ListBoxItem
    {
    }

    /// <summary>A palette built from the caller's colours.</summary>
    public class CustomPalette : ColorPalette
    {
        public CustomPalette(string name, IEnumerable<Color> colors) : base(name, colors.ToArray())
        {
        }
    }

    /// <summary>Colour collections offered besides the editor's own palettes, one per property.</summary>
    public static class PredefinedColorCollections
    {
        public static ColorCollection Standard
        {
            get
            {
                var collection = new ColorCollection();
                foreach (var color in new[] { Colors.Black, Colors.White, Colors.Red, Colors.Orange, Colors.Yellow, Colors.Green, Colors.Blue, Colors.Purple, Colors.Gray })
                    collection.Add(color);
                return collection;
            }
        }
    }
}

namespace DevExpress.Xpf.Editors.Popups
{
    /// <summary>The list shown in a combo box's popup.</summary>
    public class PopupListBox : ListBox
    {
    }
}

namespace DevExpress.Xpf.Editors.Native
{
    /// <summary>What a lookup editor shows in its popup.</summary>
    public class LookUpVisualClient
    {
        public LookUpVisualClient(FrameworkElement innerEditor) { InnerEditor = innerEditor; }

        public FrameworkElement InnerEditor { get; }
    }

    public static class LookUpEditHelper
    {
        public static LookUpVisualClient GetVisualClient(LookUpEditBase editor) => new LookUpVisualClient(editor?.PopupElement);
    }
}

namespace DevExpress.Xpf.Editors.EditStrategy
{
    /// <summary>A change of an editor's text.</summary>
    public class ChangeTextItem
    {
        public string Text { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.EditStrategy
{
    public partial class LookUpEditStrategyBase
    {
        /// <summary>Takes the changed text as the new search text.</summary>
        public void UpdateAutoSearchText(ChangeTextItem item, bool updateEditor)
        {
            AutoSearchTextChanged(item?.Text ?? string.Empty);
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class GridCellData
    {
        /// <summary>The view the cell belongs to.</summary>
        public DataViewBase View { get; set; }

        /// <summary>The row's item.</summary>
        public object Data => RowData?.Row;
    }
}
