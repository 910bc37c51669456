/*
 * Sets up the rich-text note editor right after its XAML is built. Each section already in the
 * editor's document gets A4 paper, and the editor sizes itself in both directions.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.XtraRichEdit;

namespace Calretec.ExpertEstimation.Client.Views.ItemNotes
{
    /// <summary>
    /// Interaction logic for ItemNoteEditorView.xaml
    /// </summary>
    public partial class ItemNoteEditorView : UserControl
    {
        public ItemNoteEditorView()
        {
            InitializeComponent();
            foreach (var section in Editor.Document.Sections)
            {
                section.Page.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            }
            Editor.AutoSizeMode = AutoSizeMode.Both;
        }
    }
}
