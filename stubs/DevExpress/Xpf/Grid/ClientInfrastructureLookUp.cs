// Stands in for DevExpress.Xpf.Grid.LookUp (LookUpEdit and its strategy and style settings) and
// the selector internals the client infrastructure (007) overrides: a drop-down editor whose
// popup holds a plain grid of the item source.
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.EditStrategy;
using DevExpress.Xpf.Editors.Internal;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid.LookUp
{
    public class LookUpEdit : LookUpEditBase, ISelectorEdit
    {
        private GridControl _grid;

        public bool PopupHasFocus => PopupElement?.IsKeyboardFocusWithin ?? false;

        /// <summary>
        /// The grid shown in the popup, bound to the editor's item source.
        /// </summary>
        public GridControl GetGridControl()
        {
            if (_grid == null)
            {
                _grid = new GridControl();
                _grid.SetBinding(DataControlBase.ItemsSourceProperty, new System.Windows.Data.Binding(nameof(ItemsSource)) { Source = this });
                PopupElement = _grid;
            }

            return _grid;
        }

        protected override EditStrategyBase CreateEditStrategy() => new LookUpEditStrategy(this);

        public new LookUpEditStrategy EditStrategy => (LookUpEditStrategy)base.EditStrategy;
    }

    public class LookUpEditStrategy : LookUpEditStrategyBase
    {
        public LookUpEditStrategy(LookUpEdit editor) : base(editor)
        {
        }

        protected new LookUpEdit Editor => (LookUpEdit)base.Editor;
    }

    /// <summary>
    /// Settings of a lookup column: how a popup row is selected and whether a click selects the
    /// editor's text.
    /// </summary>
    public class LookUpEditStyleSettings : BaseEditSettings
    {
        public bool SelectAllOnMouseDown { get; set; }

        protected virtual SelectionEventMode GetSelectionEventMode(ISelectorEdit edit) => Editors.Internal.SelectionEventMode.MouseUp;
    }
}

namespace DevExpress.Xpf.Editors.Internal
{
    public enum SelectionEventMode
    {
        MouseDown,
        MouseUp
    }

    /// <summary>
    /// An editor whose popup lists items to select from.
    /// </summary>
    public interface ISelectorEdit
    {
    }
}
