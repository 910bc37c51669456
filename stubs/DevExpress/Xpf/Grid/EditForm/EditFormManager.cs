// Stands in for DevExpress.Xpf.Grid.EditForm.IEditFormManager and EditFormManager: they track
// whether the view's edit form is shown; the stand-in draws no form of its own.
using System;

namespace DevExpress.Xpf.Grid.EditForm
{
    public interface IEditFormManager
    {
        bool IsEditFormVisible { get; }

        void ShowEditForm();
    }

    public class EditFormManager : IEditFormManager
    {
        public EditFormManager(DataViewBase view)
        {
            View = view;
        }

        public event EventHandler EditFormVisibilityChanged;

        public DataViewBase View { get; }

        public bool IsEditFormVisible { get; private set; }

        public void ShowEditForm()
        {
            SetVisible(true);
        }

        private void SetVisible(bool visible)
        {
            if (IsEditFormVisible == visible)
            {
                return;
            }

            IsEditFormVisible = visible;
            EditFormVisibilityChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
