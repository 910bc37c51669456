using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// Makes the column chooser of a grid view: a tool window over the view's window listing the
    /// view's columns (a ColumnChooserControl owned by the view), which the view shows and hides.
    /// The Savvy help command of the view's columns is kept with it.
    /// </summary>
    public class CustomColumnChooserFactory : IColumnChooserFactory
    {
        public CustomColumnChooserFactory(ICommand helpMeSavvyCommand)
        {
            HelpMeSavvyCommand = helpMeSavvyCommand;
        }

        public ICommand HelpMeSavvyCommand { get; }

        public IColumnChooser Create(Control owner)
        {
            return new CustomColumnChooser(owner as DataViewBase, HelpMeSavvyCommand);
        }

        private sealed class CustomColumnChooser : IColumnChooser
        {
            private readonly Window _window;
            private bool _destroyed;

            public CustomColumnChooser(DataViewBase view, ICommand helpMeSavvyCommand)
            {
                HelpMeSavvyCommand = helpMeSavvyCommand;
                _window = new Window
                {
                    Title = "Column Chooser",
                    Content = new ColumnChooserControl { Owner = view },
                    Owner = view == null ? null : Window.GetWindow(view),
                    WindowStyle = WindowStyle.ToolWindow,
                    ShowInTaskbar = false,
                    Width = 220,
                    Height = 300
                };
                // Closing the window hides the chooser through its view, so the view can show it again.
                _window.Closing += (sender, e) =>
                {
                    if (!_destroyed)
                    {
                        e.Cancel = true;
                        view?.HideColumnChooser();
                    }
                };
            }

            public ICommand HelpMeSavvyCommand { get; }

            public UIElement TopContainer => _window;

            public void Show() => _window.Show();

            public void Hide() => _window.Hide();

            /// <summary>
            /// The window keeps its own size and place while the view lives.
            /// </summary>
            public void ApplyState(IColumnChooserState state)
            {
            }

            public void SaveState(IColumnChooserState state)
            {
            }

            public void Destroy()
            {
                _destroyed = true;
                _window.Close();
            }
        }
    }
}
