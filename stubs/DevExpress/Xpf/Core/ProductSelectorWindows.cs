// Stands in for DevExpress.Xpf.Core's themed windows and tab control (ThemedWindow, DXWindow,
// DXTabControl with its cancellable SelectionChanging event): plain WPF windows and tab control.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public class ThemedWindow : Window
    {
        public static readonly DependencyProperty ShowIconProperty =
            DependencyProperty.Register(nameof(ShowIcon), typeof(bool), typeof(ThemedWindow), new PropertyMetadata(true));

        /// <summary>Whether the title bar shows the window icon.</summary>
        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }
    }

    public class DXWindow : Window
    {
    }

    public class TabControlSelectionChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public TabControlSelectionChangingEventArgs(object oldSelectedItem, object newSelectedItem)
        {
            OldSelectedItem = oldSelectedItem;
            NewSelectedItem = newSelectedItem;
        }

        public object OldSelectedItem { get; }

        public object NewSelectedItem { get; }
    }

    public delegate void TabControlSelectionChangingEventHandler(object sender, TabControlSelectionChangingEventArgs e);

    /// <summary>
    /// A tab control that asks SelectionChanging before a new tab stays selected; a cancelled change
    /// puts the previous tab back.
    /// </summary>
    public class DXTabControl : TabControl
    {
        private bool _reverting;

        public event TabControlSelectionChangingEventHandler SelectionChanging;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!_reverting && e.RemovedItems.Count > 0 && e.AddedItems.Count > 0)
            {
                var args = new TabControlSelectionChangingEventArgs(e.RemovedItems[0], e.AddedItems[0]);
                SelectionChanging?.Invoke(this, args);
                if (args.Cancel)
                {
                    _reverting = true;
                    try
                    {
                        SelectedItem = args.OldSelectedItem;
                    }
                    finally
                    {
                        _reverting = false;
                    }

                    e.Handled = true;
                    return;
                }
            }

            base.OnSelectionChanged(e);
        }
    }
}
