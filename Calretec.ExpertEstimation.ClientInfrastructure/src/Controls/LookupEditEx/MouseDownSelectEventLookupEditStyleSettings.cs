/*
 * Keeps these settings hooked to whichever LookUpEditEx currently owns them. An owner change moves
 * the preview mouse handlers and the Unloaded handler from the old editor to the new one, and
 * unloading an editor unhooks them. The old owner is kept in _previousEdit, and both mouse
 * handlers mark the event handled while that editor's popup has focus.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.LookUp;
using System.Windows;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public partial class MouseDownSelectEventLookupEditStyleSettings : LookUpEditStyleSettings
    {
        public MouseDownSelectEventLookupEditStyleSettings()
        {
            // Clicking into the editor selects all of its text.
            SelectAllOnMouseDown = true;
        }

        protected override void OnOwnerChanged(BaseEdit oldValue, BaseEdit newValue)
        {
            // Events are moved from the old owner to the new one, so only one editor is ever
            // subscribed.
            _previousEdit = oldValue as LookUpEditEx;
            // UnsubscribeEvents skips null, which is what a first owner or an owner that is not a
            // LookUpEditEx gives here.
            UnsubscribeEvents(_previousEdit);
            base.OnOwnerChanged(oldValue, newValue);
            _currentEdit = newValue as LookUpEditEx;
            SubscribeEvents(_currentEdit);
        }

        private LookUpEditEx _previousEdit;
        private LookUpEditEx _currentEdit;

        private void SubscribeEvents(LookUpEditEx edit)
        {
            if (edit != null)
            {
                edit.PreviewMouseLeftButtonDown += Edit_PreviewMouseLeftButtonDown;
                edit.PreviewMouseDown += Edit_PreviewMouseDown;
                edit.Unloaded += EditOnUnloaded;
            }
        }

        private void EditOnUnloaded(object sender, RoutedEventArgs e)
        {
            // Nothing resubscribes a reloaded editor; only the next owner change hooks an editor
            // again.
            UnsubscribeEvents(sender as LookUpEditEx);
        }

        private void UnsubscribeEvents(LookUpEditEx edit)
        {
            if (edit != null)
            {
                edit.PreviewMouseDown -= Edit_PreviewMouseDown;
                edit.PreviewMouseLeftButtonDown -= Edit_PreviewMouseLeftButtonDown;
                edit.Unloaded -= EditOnUnloaded;
            }
        }

        private void Edit_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Mouse down is swallowed when the previous owner's popup has focus.
            e.Handled = _previousEdit != null && _previousEdit.PopupHasFocus;
        }

        private void Edit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same check as Edit_PreviewMouseDown, applied to the left-button event.
            e.Handled = _previousEdit != null && _previousEdit.PopupHasFocus;
        }
    }
}
