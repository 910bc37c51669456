// Stands in for DevExpress.Xpf.Grid.DataViewBase and TableView, the views of a DevExpress grid: a
// plain control that creates its edit form manager when it is made.
using System.Windows.Controls;
using DevExpress.Xpf.Grid.EditForm;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataViewBase : Control
    {
    }

    public partial class TableView : GridViewBase
    {
        public TableView()
        {
            EditFormManager = CreateEditFormManager();
        }

        public IEditFormManager EditFormManager { get; }

        protected virtual IEditFormManager CreateEditFormManager()
        {
            return new EditFormManager(this);
        }
    }
}
