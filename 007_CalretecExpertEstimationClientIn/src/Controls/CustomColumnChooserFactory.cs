using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// Makes the column chooser of a grid view that also offers Savvy help on the columns (the
    /// help command is run with the column the user asks about).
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
            private readonly DataViewBase _view;

            public CustomColumnChooser(DataViewBase view, ICommand helpMeSavvyCommand)
            {
                _view = view;
                HelpMeSavvyCommand = helpMeSavvyCommand;
            }

            public ICommand HelpMeSavvyCommand { get; }

            public void Show()
            {
                _view?.ShowColumnChooser();
            }

            public void Hide()
            {
            }
        }
    }
}
